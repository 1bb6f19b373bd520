/*
 * Draws one editor gizmo of the chosen shape and color at a point, using size as the cube edge or
 * the sphere diameter.
 */
using UnityEngine;

namespace ExitGames.Client.GUI
{
	public class GizmoTypeDrawer
	{
		public static void Draw(Vector3 center, GizmoType type, Color color, float size)
		{
			Gizmos.color = color;
			switch(type)
			{
			case GizmoType.Cube:
				Gizmos.DrawCube(center, Vector3.one * size);
				break;
			case GizmoType.Sphere:
				// Halved because DrawSphere takes a radius.
				Gizmos.DrawSphere(center, size * 0.5f);
				break;
			case GizmoType.WireCube:
				Gizmos.DrawWireCube(center, Vector3.one * size);
				break;
			case GizmoType.WireSphere:
				Gizmos.DrawWireSphere(center, size * 0.5f);
				break;
			}
		}
	}
}
