/*
 * Fades child cloud particle systems by their distance from the main camera. At Start and after
 * each camera zoom event, every system's distance is measured and rescaled so the nearest is 0 and
 * the farthest is 1. That value is mapped linearly between two thresholds to an opacity, which is
 * written into both the start color alpha and a new color-over-lifetime gradient.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Events;

public class CloudsFader : MonoBehaviour
{

	/// <summary>
	/// Rescaled distances at or below transparencyThreshold give opacity 0 and those at or above
	/// opacityThreshold give 1; with the defaults, 0.25 gives (0.25 - 0.1) / 0.3 = 0.5.
	/// </summary>
	public float transparencyThreshold = 0.1f;
	public float opacityThreshold      = 0.4f;

	private ParticleSystem[] particles;
	private Camera mainCamera;
	
	/// <summary>
	/// Pairs a particle system with its camera distance; distance is overwritten in place with the
	/// rescaled 0 to 1 value.
	/// </summary>
	private class ParticleDistance
	{
		public ParticleSystem     particle;
		public ParticleSystemRenderer    renderer;
		public float              distance;
	}
	
	void Awake()
	{
		// Subscribed in Awake and removed in OnDestroy, so a destroyed fader is not called on
		// later zooms.
		GameEvents.Camera[CameraEventType.Zoomed] += onCameraMoved;		
		
		// The particle systems are captured once, so systems added under this object later are not
		// faded.
		particles = GetComponentsInChildren<ParticleSystem>();
		mainCamera = Camera.main;
	}

	void OnDestroy()
	{
		GameEvents.Camera[CameraEventType.Zoomed] -= onCameraMoved;
	}

	void Start()
	{
		refreshCloudsOpacity();
	}
	
	void onCameraMoved()
	{
		refreshCloudsOpacity();
	}
	
	void refreshCloudsOpacity()
	{
		ParticleDistance[] distances = System.Array.ConvertAll(particles, 
			(particle) => new ParticleDistance() { 
				particle   = particle, 
				renderer   = particle.GetComponent<ParticleSystemRenderer>(),
				distance   = (mainCamera.transform.position - particle.transform.position).magnitude 
			});
		
		// Sorting ascending puts the nearest system first and the farthest last, which gives min
		// and max.
		System.Array.Sort(distances, (distanceA, distanceB) => 
			Comparer<float>.Default.Compare(distanceA.distance, distanceB.distance));
		
		float min = distances[0].distance;
		float max = distances[distances.Length - 1].distance;
		System.Array.ForEach(distances, (distance) => distance.distance = (distance.distance - min) / (max - min));
		
		foreach(ParticleDistance distance in distances)
		{
			float opacity = Mathf.Clamp01((distance.distance - transparencyThreshold)/(opacityThreshold - transparencyThreshold));

			Color color = distance.particle.startColor;
			color.a = opacity;
			distance.particle.startColor = color;


			ParticleSystem.ColorOverLifetimeModule alphaModifier = distance.particle.colorOverLifetime;
			Gradient gradient = new Gradient();
			GradientColorKey[] colorKeys = new GradientColorKey[] { 
				new GradientColorKey(Color.white, 0), 
				new GradientColorKey(Color.white, 1) };
			// Particles fade in over the first 14.4% of their lifetime, hold the computed opacity,
			// and fade out after 71.5%.
			GradientAlphaKey[] alphaKeys = new GradientAlphaKey[] { 
				new GradientAlphaKey(0, 0), 
				new GradientAlphaKey(opacity, 0.144f), 
				new GradientAlphaKey(opacity, 0.715f), 
				new GradientAlphaKey(0, 1) };
			gradient.SetKeys(colorKeys, alphaKeys);
			alphaModifier.color = new ParticleSystem.MinMaxGradient(gradient);
		}
	}
}
