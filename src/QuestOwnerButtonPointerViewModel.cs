/// <summary>
/// The quest a pointer of the quest owner button leads to; null for the new and done pointers.
/// </summary>
public struct QuestOwnerButtonPointerViewModel
{
	public string questKind;

	public QuestOwnerButtonPointerViewModel(string questKind)
	{
		this.questKind = questKind;
	}
}
