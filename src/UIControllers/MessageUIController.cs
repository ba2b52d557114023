using UnityEngine.UI;
using IoC;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace UIControllers
{

public class MessageUIControllerException : Exception
{
	public MessageUIControllerException(string message) : base(message)
	{
	}
}

struct PendingMessage
{
	public string Header;
	public string Message;

	public PendingMessage(string header, string message) {
		Header = header;
		Message = message;
	}
}

/// <summary>
/// Dialog that shows a header and message, or stacks them while pending is on or a message is
/// shown, and shows them one at a time once pending is off.
/// </summary>
public class MessageUIController : DialogUIController
{
	protected override void Awake()
	{
		base.Awake();
		IoCContainer.RegisterInstance(this);
	}

	/// <summary>
	/// The plain overload is blocked so the dialog is never shown without its texts.
	/// </summary>
	public override void display()
	{
		throw new MessageUIControllerException("Use void display(string header, string message) instead");
	}

	public void display(string header, string message)
	{
		// While pending or showing a message, nothing more is shown; the stack is created on first
		// use.
		if (ShouldPendMessages || Displayed) {
			if (pendingMessages == null) {
				pendingMessages = new Stack<PendingMessage>();
			}
			pendingMessages.Push(new PendingMessage(header, message));
		} else {
			base.display();
			HeaderText.text = header;
			MessageText.text = message;
		}
	}

	/// <summary>
	/// Closing the dialog shows the next stacked message, unless pending is on.
	/// </summary>
	public override void hide()
	{
		base.hide();
		ShouldPendMessages = shouldPendMessages;
	}

	private Stack<PendingMessage> pendingMessages;

	public Text HeaderText;
	public Text MessageText;
	public bool shouldPendMessages = true;
	public bool ShouldPendMessages {
		get {
			return shouldPendMessages;
		}
		// Turning pending off shows the newest stacked message; the others follow, newest first,
		// as the dialog is closed.
		set {
			shouldPendMessages = value;
			// Setting false with nothing queued, or setting true, only changes the flag.
			if ( ! value && pendingMessages != null) {
				if (pendingMessages.Count > 0) {
					var item = pendingMessages.Pop();
					display(item.Header, item.Message);
				}
			}
		}
	}
}
}
