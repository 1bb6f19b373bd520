// The CityScene scene as the scene file would hold it: objects, components and inspector values.
using UnityEngine;

public static class CityScene
{
	public static void Build ()
	{
	}
}
