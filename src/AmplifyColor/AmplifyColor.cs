/*
 * Shared option enums for tonemapping modes and quality levels.
 */
namespace AmplifyColor
{
	public enum Tonemapping { Disabled, Photographic, FilmicHable, FilmicACES};
	public enum Quality { Mobile, Standard};
}
