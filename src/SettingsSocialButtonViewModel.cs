/*
 * Immutable social network id and connection state for one settings button.
 */
using UnityEngine;

public struct SettingsSocialButtonViewModel {
	public readonly string id;
	public readonly bool isConnected;

	public SettingsSocialButtonViewModel(string id, bool isConnected){
		this.id = id;
		this.isConnected = isConnected;
	}
}
