/*
 * The house bubble icon with one extra Text field, label.
 */
using UnityEngine;
using Models;
using UnityDI;
using Controllers;
using UnityEngine.UI;
using Lazy;



namespace UIControllers
{
	public class PrinceHouseIconWithLabelUIController : PrinceHouseIconUIController
	{
		public Text label;
	}
}
