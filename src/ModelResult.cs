/*
 * Carries LoadModel's outcome: a shell-wrapped 3D model, or a 2D figure.
 */
using UnityEngine;

public class ModelResult
{
	public bool is3DModel;

	public GameObject prefab;

	public bool isSpineAni;

	public GameObject default2DModel;

	public ModelResult()
	{
	}
}
