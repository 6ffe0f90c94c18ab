/*
 * The kind of episode scene a play ended in, saved by LastCompleteSceneToSave as
 * "level2LastPlace".
 */
public enum enumThisSceneType
{
	intro,
	chapter,
	map,
	home
}
