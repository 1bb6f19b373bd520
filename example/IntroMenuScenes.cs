// The intro and menu scenes as the scene files would hold them: objects, components and inspector values.
using UnityEngine;

public static class IntroMenuScenes
{
	public static void BuildIntro ()
	{
	}

	public static void BuildMenu ()
	{
	}
}
