/*
 * Tree garbage view: untouched shows the full, broken and flinders pieces together, and the first
 * hit hides only the full piece.
 */
using Models;
using UnityEngine;

namespace Controllers
{
	public class GarbageTreeViewController : GarbageViewControllerBase
	{
		public override void untouched()
		{
			Full.SetActive(true);
			Broken.SetActive(true);
			Flinders.SetActive(true);
		}
		public override void firstHit()
		{
			Full.SetActive(false);
			Broken.SetActive(true);
			Flinders.SetActive(true);
		}
	}
}
