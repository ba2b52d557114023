/// <summary>
/// Holds the localization key string for the warehouse overflow message.
/// </summary>
public class LangKeys {
	static public string WarehouseOverflow = "warehouse_owerflow";
}
