/*
 * Registers itself in the IoC container on Awake, which makes its three public currency purchase
 * buttons reachable through it.
 */
using UnityEngine;
using UnityEngine.UI;
using IoC;

public class ForegroundCurrenciesUIView : MonoBehaviour {
	public Button buyStardustButton;
	public Button buyCoinButton;
	public Button buyGoldButton;

	void Awake() {
		IoCContainer.RegisterInstance(this);
	}
}
