/*
 * Snow variant of the kind mapper. Three "ga_" object kinds are replaced with spruce kinds, and
 * thorn and stone prefabs get a "_snow" suffix. Every other kind falls through to the default
 * mapper.
 */
using Controllers;

public class SnowObjectKindMapper : DefaultObjectKindMapper {
	public SnowObjectKindMapper() {
	}

	public override string mapObjectKind(string source) {
		if (source == "ga_baobab_green") {
			return "ga_spruce_blue_snow";
		}

		if (source == "ga_baobab") {
			return "ga_spruce";
		}

		if (source == "ga_oak") {
			return "ga_spruce_blue";
		}
		
		return base.mapObjectKind(source);
	}

	public override string mapPrefabKind(string source) {
		if (source == "ga_thorn" || source == "ga_stone") {
			// For example, "ga_stone" becomes "ga_stone_snow".
			return source + "_snow";
		}
		return base.mapPrefabKind(source);
	}
}
