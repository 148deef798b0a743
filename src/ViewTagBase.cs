/*
 * Abstract ViewBase subclass that adds no members. Its comments name four stages: CueBuild, Exec,
 * Update and Pop.
 */
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;

public abstract class ViewTagBase  : ViewBase
{
	//---------------------------
	//　「１」CueBuild
	//---------------------------
	//---------------------------
	//　「２」Exec
	//---------------------------
	//---------------------------
	//　「３」Update
	//---------------------------
	//---------------------------
	//　「４」Pop
	//---------------------------
}
