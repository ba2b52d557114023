/*
 * Three UI controllers, each registering itself in the IoC container in Awake. The error dialog
 * shows a message and raises Closed every time it hides. The exit dialog displays only once at a
 * time, kills the process on yes and hides on no. The experience panel computes level, experience
 * text and progress from the user model and level thresholds, and its resource-heap display and
 * hide overrides have empty bodies, so experience shown there changes only when refresh() is
 * called.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using IoC;
using Utils;
using UIComponents;
using Controllers;
using Events;
using Lazy;
using Models;

namespace UIControllers {
    public class ErrorUIController : DialogUIController {
        public Text Message;
        
        public event Action Closed;

        protected override void Awake () {
            base.Awake();
            IoC.IoCContainer.RegisterInstance<ErrorUIController>(this);
        }

        public void display (string message) {
            Debug.Log ("--->>>>ErrorUIController display " + message);
            display ();
            // The message is written after the dialog is displayed, on the same call.
            Message.text = message;
        }

        public override void hide () {
            base.hide();
            // The null check covers the case where nobody has subscribed to Closed.
            if (Closed != null) {
                Closed();
            }
        }
    }

    public class ExitUIController : DialogUIController {
        protected override void Awake () {
            base.Awake();
            IoC.IoCContainer.RegisterInstance<ExitUIController>(this);
            (transform as RectTransform).anchoredPosition = Vector2.zero;
        }

        public override void display () {
            // A repeated display while already open does nothing, so the base display logic runs
            // only once.
            if (!Displayed) {
                base.display();
            }
        }

        public void yes () {
            // Ends the process at once, so the application's own quit handling is skipped.
            Process.GetCurrentProcess().Kill();
        }

        public void no () {
            hide();
        }
    }

    public class ExperienceProgressUIController : ResourceHeapIncomeDestinationUIController {
        public Text LevelLabel;
        public Text ExperienceLabel;
        public StandardProgressbar ExpericenProgressbar;
        private LazyDependency<UserController> UserController;
        private LazyDependency<ModelsDirectory> Directory;

        protected override void Awake () {
            base.Awake();
            IoC.IoCContainer.RegisterInstance<ExperienceProgressUIController>(this);
            // The lazy dependencies are created in Awake, so refresh() before Awake would fail on
            // null fields.
            UserController = new LazyDependency<global::Controllers.UserController>(false);
            Directory = new LazyDependency<ModelsDirectory>(false);
        }

        public void refresh () {
            UserModel userModel = UserController.Force.Model;
            LevelLabel.text = userModel.Level.ToString();
            // Levels is indexed from zero while Level starts at one, so Level - 1 is the current
            // level's threshold and Level the next one; the top level has no next one and shows
            // its own threshold with a full bar.
            LevelModel lastLevelModel = Directory.Force.Levels[UserController.Force.Model.Level - 1];
            // With thresholds [0, 100, 250], Level 2 and Experience 175, last is 100 and next is
            // 250. The label reads "175/250" and the bar shows (175 − 100) / 150 = 0.5. At Level 3
            // no next level exists, so next equals last.
            LevelModel nextLevelModel = Directory.Force.Levels.Count > userModel.Level ? Directory.Force.Levels[userModel.Level] : lastLevelModel;
            ExperienceLabel.text = string.Format("{0}/{1}", userModel.Experience, nextLevelModel.Experience);
            // When next equals last the bar is full. The float cast keeps the ratio from being
            // truncated if experience values are integers.
            ExpericenProgressbar.Percentage = nextLevelModel == lastLevelModel ? 1 : (float)(userModel.Experience - lastLevelModel.Experience) / (nextLevelModel.Experience - lastLevelModel.Experience);
        }

        #region ResourceHeapIncomeDestinationUIController implementation

        public override void display (IResource resource) {
        }

        public override void hide () {
        }

        public override void delayedDisplay (IResource resource, float seconds) {
        }

        public override void delayedHide (float seconds) {
        }

        #endregion
    }
}
