/*
 * Shows a hint balloon at a point, sets its text, plays an animator trigger for the hint kind, and
 * hides it again after Lifetime seconds. The RectTransform overload turns the target's rect center
 * into the parent's local space and then calls the Vector2 overload. Each show restarts the hide
 * timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Controllers;
using UIComponents;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace UIControllers
{
    public class LockedObjectException : Exception
    {
        public LockedObjectException() { }
        public LockedObjectException(string message) : base(message) { }
        public LockedObjectException(string message, Exception inner) : base(message, inner) { }
    }

    public class SpeechBalloonHintUIController : LoggableBehaviour
    {
        /// <summary>
        /// Trigger names are hashed once and shared by all instances.
        /// </summary>
        private static int DefaultParam = Animator.StringToHash("Default");
        private static int LockedParam = Animator.StringToHash("Locked");

        [Dependency]
        public LocalizationController LocalizationController { private get; set; }

        private Animator animator;
        private RectTransform rectTransform;
        public LocalizableText Message;
        public float Lifetime = 1f;

        protected override void Awake()
        {
            base.Awake();
            animator = GetComponent<Animator>();
            rectTransform = transform as RectTransform;
        }

        /// <summary>
        /// Runs on this object, so each show stops and restarts it. When it finishes, hide is
        /// called.
        /// </summary>
        private IEnumerator lateHide()
        {
            yield return new WaitForSeconds(Lifetime);
            hide();
        }

        public void show(Vector2 alignTo, string text = "", bool localizeText = false, SpeechBalloonHintKind kind = SpeechBalloonHintKind.Default)
        {
            // Activation comes first because Unity cannot start a coroutine on an inactive object.
            gameObject.SetActive(true);
            // A null text keeps the previous message, while the default empty string replaces it.
            // When localizeText is true, the text goes through the text property; otherwise it
            // goes through RawText.
            if (Message != null && text != null)
            {
                if (localizeText)
                {
                    Message.text = text;
                }
                else
                {
                    Message.RawText = text;
                }
            }
            // Stopping first means a second show within Lifetime starts a fresh timer instead of
            // letting the older one hide the new hint early.
            StopAllCoroutines();
            StartCoroutine(lateHide());
            rectTransform.anchoredPosition = alignTo;
            if (animator != null)
            {
                // Any other kind leaves the animator untouched.
                switch (kind)
                {
                    case SpeechBalloonHintKind.Default:
                        animator.SetTrigger(DefaultParam);
                        break;
                    case SpeechBalloonHintKind.Locked:
                        animator.SetTrigger(LockedParam);
                        break;
                }
            }
        }

        public virtual void show(RectTransform alignTo, string text = "", bool localizeText = false, SpeechBalloonHintKind kind = SpeechBalloonHintKind.Default)
        {
            // Вычислить положение цели в координатах родительского элемента данного объекта.
            Vector2 alignToPosition = transform.parent.InverseTransformPoint(
                                      alignTo.TransformPoint(alignTo.rect.center)
            );

            show(alignToPosition, text, localizeText, kind);
        }

        /// <summary>
        /// Deactivating the object also stops a pending lateHide coroutine.
        /// </summary>
        public virtual void hide()
        {
            gameObject.SetActive(false);
        }
    }
}
