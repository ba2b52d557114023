/// <summary>
/// Holds a list of hosts plus the index of the one that PrinceHostBase uses.
/// </summary>
[System.Serializable]
public class ServerHosts {
	public string[] hosts;
	public int selected;
}
