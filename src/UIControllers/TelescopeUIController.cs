/*
 * Opens or refreshes a telescope dialog. Each display stops any earlier speech loop, shows at most
 * one quest button depending on the user's stage, and starts a coroutine that blinks a speech
 * balloon. While the object is enabled, stage-change events refresh the buttons again. Either
 * button hides the dialog and opens the global quests map, passing whether the first-time variant
 * was used. hide and OnDestroy stop the speech coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityDI;

using Controllers;
using Models;
using Events;

namespace UIControllers
{

	public class TelescopeUIController : DialogUIController
	{
		[Dependency]
		public GlobalQuestsMapUIController GlobalQuestsMapUIController {private get; set;}

		[Dependency]
		public UserController UserController {private get; set;}

		[Dependency]
		public ModelsDirectory ModelsDirectory {private get; set;}
		

		public GameObject firstTimeQuestsButton;
		public GameObject questsButton;

		public bool useFirstTimeQuestsButton;


		protected override void Awake()
		{
			base.Awake();
			// Registers this instance with the IoC container so it can be resolved like the
			// [Dependency] properties above.
			IoC.IoCContainer.RegisterInstance(this);
		}


		protected override void Start()
		{
			base.Start();
		}


        private void OnEnable()
        {
            // Button state follows stage changes only while enabled; OnDisable removes the same
            // handler.
            GameEvents.User[UserEventType.Stage] += stageHandler;
        }

        private void OnDisable()
        {
            GameEvents.User[UserEventType.Stage] -= stageHandler;
        }


		public override void display()
		{
			base.display();

			Init();
		}

		public void OnFirstTimeQuestsButtonClick()
		{
			this.hide();
			GlobalQuestsMapUIController.display(true);
		}

		public void OnQuestsButtonClick()
		{
			this.hide();
			GlobalQuestsMapUIController.display(false);
		}

		public override void hide()
		{
			StopAllCoroutines();
			// Cleared so a later Init does not stop a coroutine that StopAllCoroutines has already
			// ended.
			displaySpeechCoroutine = null;
			base.hide();
		}

		private void Init()
		{
			// Stops the loop from an earlier display so two loops never toggle the same balloon.
			if(displaySpeechCoroutine != null)
			{
				StopCoroutine(displaySpeechCoroutine);
				displaySpeechCoroutine = null;
			}

			UpdateQuestsButtons();
			InitSpeech();
		}

		public void InitDEBUG ()
		{
			Init();
		}

		private void stageHandler(string stage)
		{
			UpdateQuestsButtons();
		}

		private void UpdateQuestsButtons()
		{
			List<string> stages = ModelsDirectory.AllStages;
			// IndexOf returns -1 for a name not in the list. With stages [a,
			// c_fox_scope_reward_collected, b] and current stage b, 2 >= 1, so a button is shown.
			int currentStageIndex = stages.IndexOf(this.UserController.Model.Stage);
			int firstTimeQuestsTriggeredStageIndex = stages.IndexOf("c_fox_scope_reward_collected");

			if(currentStageIndex >= firstTimeQuestsTriggeredStageIndex)
			{
				// useFirstTimeQuestsButton makes exactly one of the two buttons visible.
				this.firstTimeQuestsButton.gameObject.SetActive(this.useFirstTimeQuestsButton);
				this.questsButton.gameObject.SetActive(!this.useFirstTimeQuestsButton);
			}
			else
			{
				this.firstTimeQuestsButton.gameObject.SetActive(false);
				this.questsButton.gameObject.SetActive(false);
			}
		}

		#region speech

		public GameObject TelescopeView;
		public Transform SpeechBalloon;

		public float StartDelaySpeechBalloon = 1.0f;
		public float IntervalSpeechBalloon = 1.0f;
		public float SpeechBalloonLifetime = 3.0f;

		private Coroutine displaySpeechCoroutine = null;
		private void InitSpeech()
		{
			SpeechBalloon.gameObject.SetActive(false);

			StartShowSpeech();
		}

		private void StartShowSpeech()
		{
			displaySpeechCoroutine = StartCoroutine(ShowSpeechCoroutine());
		}

		/// <summary>
		/// With the default values, the balloon appears at 1s, hides at 4s and reappears at 5s. It
		/// then repeats every lifetime plus interval (4s) until a coroutine stop.
		/// </summary>
		private IEnumerator ShowSpeechCoroutine()
		{
			yield return new WaitForSeconds(StartDelaySpeechBalloon);

			while(true)
			{
				SpeechBalloon.gameObject.SetActive(true);
				yield return new WaitForSeconds(SpeechBalloonLifetime);
				SpeechBalloon.gameObject.SetActive(false);
				yield return new WaitForSeconds(IntervalSpeechBalloon);
			}
		}

		protected override void OnDestroy()
		{
			StopAllCoroutines();
			base.OnDestroy();
		}

		#endregion
	}
}
