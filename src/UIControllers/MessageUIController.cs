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
/// Dialog that shows a header and message, or stacks them while pending is on and shows them once
/// pending is turned off.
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
		// While pending, nothing is shown; the stack is created on first use.
		if (ShouldPendMessages) {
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

	private Stack<PendingMessage> pendingMessages;

	public Text HeaderText;
	public Text MessageText;
	public bool shouldPendMessages = true;
	public bool ShouldPendMessages {
		get {
			return shouldPendMessages;
		}
		// Turning pending off drains the stack newest first, so the last queued message is
		// displayed first and each later one overwrites the texts; only the oldest stays visible.
		set {
			shouldPendMessages = value;
			// Setting false with nothing queued, or setting true, only changes the flag.
			if ( ! value && pendingMessages != null) {
				while (pendingMessages.Count > 0) {
					var item = pendingMessages.Pop();
					display(item.Header, item.Message);
				}
			}
		}
	}
}
}
