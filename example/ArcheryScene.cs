// The ArcheryScene scene as the scene file would hold it: objects, components and inspector values.
using UnityEngine;

public static class ArcheryScene
{
	public static void Build ()
	{
	}
}
