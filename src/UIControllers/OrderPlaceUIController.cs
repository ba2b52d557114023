/*
 * Component holding two inspector-assigned GameObjects, Leaf and ContentArea, without behaviour.
 */
using UnityEngine;

namespace UIControllers
{
	public class OrderPlaceUIController : MonoBehaviour
	{
		public GameObject Leaf;
		public GameObject ContentArea;
	}
}
