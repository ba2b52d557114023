/*
 * Stone garbage view: untouched shows the full and flinders pieces, and the first hit swaps the
 * full piece for the broken one.
 */
using Models;
using UnityEngine;

namespace Controllers
{
	public class GarbageStoneViewController : GarbageViewControllerBase
	{
		public override void untouched()
		{
			Full.SetActive(true);
			Broken.SetActive(false);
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
