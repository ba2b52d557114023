using Controllers;
using IoC;
using System;
using UnityDI;
using UnityEngine;
using Utils;

namespace UIControllers
{
    /// <summary>
    /// Closable UI controllers - dialogs stack.
    /// </summary>
    public class DialogsStack : DependentBehaviour
    {
        private System.Collections.Generic.Stack<DialogUIControllerBase> stack;

        public Transform DialogBackgroundFader;
        
        /// <summary>
        /// After game data loads, every open dialog is closed.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            stack = new System.Collections.Generic.Stack<DialogUIControllerBase>();
            IoCContainer.RegisterInstance<DialogsStack>(this);
            Events.GameEvents.Special[Events.SpecialEventType.Reload] += specialGameEvents_reloadHandler;
        }

        void specialGameEvents_reloadHandler()
        {
            // Each dialog's hide pops its own entry.
            foreach (DialogUIControllerBase dialog in stack.ToArray())
            {
                dialog.hide();
            }
            stack.Clear();
        }

        /// <summary>
        /// Pushes the dialog on the stack.
        /// </summary>
        /// <param name="dialog">Dialog.</param>
        public void push (DialogUIControllerBase dialog)
        {
            // On an empty stack Peek throws. That is logged and the push still happens.
            try
            {
                DialogUIControllerBase last = stack.Peek();
                last.OnBackground();
            }
            catch (InvalidOperationException ex)
            {
				LogException(ex);
            }
            
            // Any pushed dialog turns the shared background fader on.
            stack.Push(dialog);
            DialogBackgroundFader.gameObject.SetActive(true);
        }

        /// <summary>
        /// Pops the last dialog from the stack.
        /// </summary>
        public void pop(bool hidePopped = false)
        {
            // The fader turns off only when the exception fires, either when the stack was already
            // empty or when the pop left it empty.
            try
            {
                stack.Pop();

                //restore status (might not be necessary)
                stack.Peek().OnForeground();
            }
            catch (InvalidOperationException ex)
            {
				LogException(ex);
                DialogBackgroundFader.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Peek last dialog in the stack.
        /// </summary>
        /// <returns>Last dialog of the stack</returns>
        public DialogUIControllerBase peek ()
        {
            // Returns null on an empty stack after logging.
            try
            {
                return stack.Peek();
            }
            catch (InvalidOperationException ex)
            {
				LogException(ex);
                return null;
            }
        }
        
        public int count
        {
            get
            {
                return (stack.Count);
            }
        }
    }
}
