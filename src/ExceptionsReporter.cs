/*
 * Reports errors and exceptions logged through Unity by posting a JSON body to URL. Release builds
 * always subscribe. Debug builds subscribe only when the flag for the current platform group
 * (editor, mobile or other) is set. Each report carries the app version, user id, stack trace,
 * message, device model and local time. The app identifier is sent as a query parameter, with
 * ".debug" appended in debug builds.
 */
using System;
using System.Text;
using ExternalUtils.JSON;
using IoC;
using UnityEngine;

public class ExceptionsReporter : MonoBehaviour
{
	public string URL;
	
	public bool editorDebugBuildSupport = false;
	public bool mobileDebugBuildSupport = false;
	public bool otherDebugBuildSupport = false;
	
	private void Awake(){
		// Нас в игре не интересуют ошибки в сборках, не предназначенных для дебага
		if(Debug.isDebugBuild == false){
			Application.logMessageReceived += HandleLog;
		}else{
			if(Application.isEditor){
				if(editorDebugBuildSupport){
					Application.logMessageReceived += HandleLog;
				}
			}else if(Application.isMobilePlatform){
				if(mobileDebugBuildSupport){
					Application.logMessageReceived += HandleLog;
				}
			}else{
				if(otherDebugBuildSupport){
					Application.logMessageReceived += HandleLog;
				}
			}
		}
	}

	private void HandleLog(string logString, string stackTrace, LogType type){
		if(type == LogType.Exception || type == LogType.Error){
			// These two exception types are filtered by a substring match, so any message that
			// mentions them is skipped.
			if(logString.Contains("UserControllerResourceException")
				|| logString.Contains("WarehouseStateControllerException")){
				return;
			}

			string uid = "none";
			Controllers.UserController userController = IoCContainer.Resolve<Controllers.UserController>();
			// uid stays "none" when no UserController is resolved.
			if(userController != null){
				uid = userController.Model.Id;
			}

			JSONObject jsonObject = new JSONObject();
			jsonObject.AddField("app_version", Application.version);
			jsonObject.AddField("uid", uid);
			jsonObject.AddField("body", stackTrace);
			jsonObject.AddField("error", logString);
			jsonObject.AddField("errorcode", "0");
			jsonObject.AddField("device", SystemInfo.deviceModel);
			jsonObject.AddField("client_date", DateTime.Now.ToString());

			string ApplicationIdentifier = Application.bundleIdentifier;
			if(Debug.isDebugBuild){
				ApplicationIdentifier += ".debug";
			}

			WWW www = new WWW(URL+"?app_name="+ApplicationIdentifier, Encoding.UTF8.GetBytes(jsonObject.ToString()));
		}
	}
}
