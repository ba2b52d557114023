/*
 * An exception type that carries only a message, with no extra data of its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Controllers;
using IoC;
using Models;
using Events;
using UnityDI;
using Utils;
using UIComponents;

namespace UIControllers
{
	public class QuestOwnerUIControllerException : Exception
	{
		public QuestOwnerUIControllerException(string message) : base(message) 
		{}
	}
}
