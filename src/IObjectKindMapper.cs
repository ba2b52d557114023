/// <summary>
/// Maps a source kind string to an object kind or a prefab kind.
/// </summary>
public interface IObjectKindMapper
{
	string mapObjectKind(string source);

	string mapPrefabKind(string source);
}
