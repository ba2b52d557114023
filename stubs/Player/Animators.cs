// Stand-in for the game's animator controller assets: the states, their StateMachineBehaviours and the transitions that the code's triggers drive.
using System;
using System.Linq;
using Spine;
using UnityEngine;

namespace GamePlayer
{
	public static class Animators
	{
		public static RuntimeAnimatorController Create(string name)
		{
			var c = new AnimatorController { name = name };
			switch (name)
			{
				case "Loading Screen":
					c.AddState("Loading");
					c.AddState("Loaded");
					c.AddState("Error");
					foreach (string state in new[] { "Loading", "Loaded", "Error" })
						c.AddTransition(null, state, state);
					break;
				case "Camera":
					c.AddState("Start");
					c.AddState("Space View", behaviours("PrinceCamera.CameraSpaceViewBehaviour"));
					c.AddState("Planet View", behaviours("PrinceCamera.CameraPlanetViewBehaviour")).speedParameter = "Planet View Speed";
					c.AddState("Planet View Overcome", behaviours("PrinceCamera.CameraPlanetViewOvercomeBehaviour")).speedParameter = "Speed";
					c.AddState("To Space View", behaviours("PrinceCamera.CameraToSpaceViewTransitionBehaviour")).speedParameter = "Speed";
					c.AddState("Revert", behaviours("PrinceCamera.CameraPlanetViewRevertBehaviour")).speedParameter = "Speed";
					c.AddTransition(null, "Space View", "Force To Space View");
					c.AddTransition(null, "Planet View", "Force To Planet View");
					c.AddTransition("Space View", "Planet View", "To Planet View");
					c.AddTransition("Planet View", "Planet View Overcome", "Try Overcome");
					c.AddTransition("Planet View Overcome", "To Space View", "Overcome Success");
					c.AddTransition("Planet View Overcome", "Revert", "Animated Revert");
					c.AddTransition("Planet View Overcome", "Planet View", "Immediate Revert");
					c.AddTransition("To Space View", "Space View", "To Space View");
					c.AddExitTransition("Revert", "Planet View");
					break;
				case "Settings Social Button":
					c.AddState("Disconnected");
					c.AddState("Connected");
					c.AddTransition(null, "Connected", "Connected");
					c.AddTransition(null, "Disconnected", "Disconnected");
					break;
				case "Prince":
					c.AddState("Stand", behaviours("PrinceStandBehaviour"));
					c.AddState("Idle", behaviours("PrinceIdleBehaviour"));
					c.AddState("Preflight", behaviours("PrincePreflightBehaviour", "PrinceCollapseBehaviour")).length = 0.3f;
					c.AddState("Flight", behaviours("PrinceFlightBehaviour"));
					c.AddState("Fall", behaviours("PrinceFallBehaviour"));
					c.AddState("Postflight", behaviours("PrincePostflightBehaviour", "PrinceExpandBehaviour")).length = 0.3f;
					c.AddTransition(null, "Stand", "Reset");
					c.AddTransition(null, "Preflight", "Flight");
					c.AddTransition("Stand", "Idle", "Idle");
					c.AddExitTransition("Idle", "Stand");
					c.AddExitTransition("Preflight", "Flight");
					c.AddTransition("Flight", "Postflight", "Postflight");
					c.AddTransition("Fall", "Postflight", "Postfall");
					c.AddExitTransition("Postflight", "Stand");
					break;
				case "Falling Heap Item":
					c.AddState("Hidden");
					c.AddState("Fall Left");
					c.AddState("Fall Right");
					c.AddState("Destroy", behaviours("UIControllers.FallingResourceHeap.FallingResourceHeapItemUIControllerDestroyBehaviour"));
					c.AddTransition(null, "Fall Left", "Fall Left");
					c.AddTransition(null, "Fall Right", "Fall Right");
					c.AddTransition("Fall Left", "Destroy", "Tap");
					c.AddTransition("Fall Right", "Destroy", "Tap");
					c.AddTransition("Fall Left", "Destroy", "Destroy");
					c.AddTransition("Fall Right", "Destroy", "Destroy");
					break;
				case "Flying Message":
					c.AddState("Fly").length = 2f;
					c.AddState("Destroy", behaviours("UIControllers.FlyingExpenceDestroyBehaviour"));
					c.AddExitTransition("Fly", "Destroy");
					break;
				case "Fox Chip":
					c.AddState("Idle");
					c.AddState("Shake", behaviours("GlobalQuestsMapFoxChipShakeBehaviour"));
					c.AddTransition("Idle", "Shake", "Shake");
					c.AddExitTransition("Shake", "Idle");
					break;
				case "Order Leaf":
					c.AddState("Displayed");
					c.AddState("Changing");
					c.AddState("Display", behaviours("UIControllers.OrderUIControllerDisplayBehaviour"));
					c.AddTransition(null, "Displayed", "Displayed");
					c.AddTransition("Displayed", "Changing", "Change");
					c.AddTransition("Changing", "Display", "Replace Model Assigned");
					c.AddExitTransition("Display", "Displayed");
					break;
				default:
					// An unknown name gives an empty controller with no states and only a console
					// line.
					Console.WriteLine("[player] no animator controller " + name);
					break;
			}
			return c;
		}

		/// <summary>The skeleton data assets of the SkeletonGraphics: their animations, the first one starting, and the events keyed in them.</summary>
		public static SkeletonData Skeleton(string name)
		{
			var data = new SkeletonData();
			var timelines = new ExposedList<Timeline>();
			switch (name)
			{
				case "Signboard":
					timelines.Add(new EventTimeline(new Spine.Event(1f, new EventData("thrown"))));
					// Signboard gets one fixed animation, throw, 2 seconds long, with a single
					// thrown event at 1 second.
					data.Animations.Add(new Spine.Animation("throw", timelines, 2f));
					break;
				default:
					// Every skeleton but Signboard comes back as empty skeleton data with no
					// animations.
					Console.WriteLine("[player] no skeleton data " + name);
					break;
			}
			return data;
		}

		static StateMachineBehaviour[] behaviours(params string[] names)
		{
			// Behaviour names whose type is not found in the build are dropped without notice, so
			// such a state runs with fewer behaviours than listed.
			return names.Select(SceneBuilder.FindType).Where(t => t != null).Select(t => (StateMachineBehaviour)ScriptableObject.CreateInstance(t)).ToArray();
		}
	}
}
