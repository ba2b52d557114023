/*
 * Holds two inspector-assigned Text labels: a caption and a time.
 */
using Lazy;
using UnityEngine;
using UnityEngine.UI;
using Models;
using Controllers;
using Logger = Controllers.Logger;

namespace UIControllers
{
	public class TimeWithTextUIController : MonoBehaviour {
		public Text Text;
		public Text Time;
	}
}
