/*
 * A building whose prefab carries two meshes, switched by state. The broken mesh shows for ruins
 * and construction, and the built mesh for every other state. On each level-up it shows the ruins
 * icon when the bridge is available, unlocked, in ruins and not already showing the icon. It never
 * calls the prince.
 */
using System;
using Controllers;
using Events;
using Models;
using UIControllers;
using UnityEngine;
using Utils;
using IoC;

namespace Controllers {
    public class BridgeController : BuildingController {
	    public GameObject builtMesh;
	    public GameObject brokenMesh;

	    protected override void requestPrinceIfNeeded() {}

		void OnEnable() {
			// Subscribing while enabled and removing while disabled keeps disabled bridges silent.
			// The removal works because a new Action on the same target and method compares equal.
			GameEvents.User[UserEventType.Levelup] += new Action(userGameEvents_levelupHandler);
		}

		void OnDisable() {
			GameEvents.User[UserEventType.Levelup] -= new Action(userGameEvents_levelupHandler);
		}

		void userGameEvents_levelupHandler() {
			if (Model.Available && !Locked && Model.State == BuildingState.Ruins && !hasUI<BuildingRuinsIconUIController>())
				replaceUI(UIControllersBank.RuinsIcon);
		}

		override protected GameObject createRuins() {
			return base.createRuins();
		}

		override protected GameObject createScaffold() {
			return base.createScaffold();
		}

        override protected void initializeView() {
            base.initializeView();
        }

        override protected void updateDependingOnState() {
	        switch (Model.State) {
		        case BuildingState.Ruins:
		        case BuildingState.Construction:
		        	builtMesh.SetActive(false);
					brokenMesh.SetActive(true);
			        break;
		        default:
					builtMesh.SetActive(true);
					brokenMesh.SetActive(false);
			        break;
	        }
        }

        override public Transform IconContainer { get {
            // The icon anchor is looked up on each read, as the first child tagged "Object Icon".
            return ComponentExtension.findFirstChildWithTag(this, "Object Icon", true);
        } }
    }
}
