/// <summary>
/// Holds tag names as string constants, so code can refer to tags through members instead of
/// repeating literals. Each value must match its tag name exactly, spaces and case included.
/// Because they are const, the values are copied into the code that uses them at compile time, so
/// changing a value means rebuilding that code as well.
/// </summary>
public class Tags {
    public const string Untagged = "Untagged";
    public const string Object = "Object";
    public const string Location = "Location";
    public const string Planet = "Planet";
    public const string ShopItemIcon = "Shop Item Icon";
    public const string Grid = "Grid";
    public const string Garbage = "Garbage";
    public const string ObjectBounds = "Object Bounds";
    public const string ObjectIcon = "Object Icon";
    public const string DraggableIcon = "Draggable Icon";
    public const string BuildingScaffold = "Building Scaffold";
    public const string BuildingRuins = "Building Ruins"; 


    public const string Leaves = "Leaves";


    public const string RoseSeedbed = "Rose Seedbed";
    public const string RosePlant = "Rose Plant";
    public const string FertilizerArea = "Fertilizer Area";
    public const string SeedbedNotPlanted = "Seedbed Not Planted";
    public const string SeedbedPlanted = "Seedbed Planted";
    public const string GarbageFull = "Garbage Full";
    public const string GarbageBroken = "Garbage Broken";
    public const string GarbageFlinders = "Garbage Flinders";
    public const string RoseStage = "Rose Stage";
    public const string RoseFlowerbed = "Rose Flowerbed";
    public const string ScaleOnTap = "Scale On Tap";
    public const string GarbageScaleOnLastChop = "Garbage Scale On Last Chop";


    public const string ArrangementCamera = "Arrangement Camera";
}
