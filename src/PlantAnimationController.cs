/*
 * Shows one of three plant stages from a 0–100 growing value: seed below 45, sprout from 45 up to
 * 100, and ripe at exactly 100.
 */
using UnityEngine;
using Models;
using Utils;
using Events;
using Controllers;

public class PlantAnimationController : LoggableBehaviour
{
    public GameObject sprout;
    public GameObject seed;
    public GameObject ripe;

	public float normalizedGrowingTime {
		set {
            seed.SetActive(value < 45f);
            sprout.SetActive(45f <= value && value < 100f);
            ripe.SetActive(value == 100f);
		}
	}
}
