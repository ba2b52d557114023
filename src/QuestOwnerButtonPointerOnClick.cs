/// <summary>
/// Callback that receives the quest kind string of a clicked pointer.
/// </summary>
public delegate void QuestOwnerButtonPointerOnClick(string questKind);
