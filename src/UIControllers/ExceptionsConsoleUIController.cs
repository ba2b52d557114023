/*
 * Collects logged errors and exceptions into a text field and shows the console. Awake registers
 * it, hooks the application log, stretches it over its parent and hides it, and OnDestroy unhooks
 * the log.
 */
using IoC;
using UnityEngine;
using UnityEngine.UI;

namespace UIControllers
{
	/// <summary>
	/// Console with exception list.
	/// </summary>
	public class ExceptionsConsoleUIController : MonoBehaviour 
	{
		public InputField Text;
		
		void Awake()
		{
			IoCContainer.RegisterInstance<ExceptionsConsoleUIController>(this);
			Application.logMessageReceived += HandleLog;
			RectTransform rt = transform as RectTransform;
			rt.offsetMax = rt.offsetMin = Vector2.zero;
			gameObject.SetActive(false);
		}
		
		void OnDestroy()
		{
			Application.logMessageReceived -= HandleLog;
		}
		
		void HandleLog(string logString, string stackTrace, LogType type)
		{
			if (type == LogType.Exception || type == LogType.Error)
			{
                // Messages naming these two resource exceptions are skipped and do not open the
                // console.
                if (logString.Contains("UserControllerResourceException") || logString.Contains("WarehouseStateControllerException"))
                {
                    return;
                }
				// Each entry is the message, its stack trace and a separator line, appended after
				// earlier entries.
				Text.text += logString + "\n" + stackTrace + "------------------------------------------------------------------------\n";
                
                display();
			}
		}
		
		public void addText(string text)
		{
			Text.text += text + "\n------------------------------------------------------------------------\n";
		}
		
		public void clear()
		{
			Text.text = string.Empty;
		}
		
		public void copy()
		{
			GUIUtility.systemCopyBuffer = Text.text;
		}
		
		public void copyNClear()
		{
			copy();
			clear();
			// After clearing, toggle hides a console that is open.
			toggle();
		}
		
		public void display()
		{
			gameObject.SetActive(true);
		}
		
		public void toggle()
		{
			gameObject.SetActive(!gameObject.activeSelf);
		}
	}
}
