/*
 * Serializable colour-difference data. Each ImageColorDiffData pairs an index with an ARGB colour
 * whose alpha acts as a blend weight, and the dictionary maps string keys to
 * ImageColorDiffDataList values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization ;
using System.Xml.Serialization;

using CoreSystem.Collections;
using CoreSystem.UnityExtensions;

using UnityEngine;
using Object = UnityEngine.Object;

[System.Runtime.Serialization.DataContractAttribute]
public class  ImageColorDiffDataDic : System.Collections.Generic.Dictionary<string, ImageColorDiffDataList>{};

[System.Runtime.Serialization.DataContractAttribute]
public class  ImageColorDiffDataList{}

[System.Runtime.Serialization.DataContractAttribute]
public class  ImageColorDiffData{

	[System.Runtime.Serialization.DataMemberAttribute]
	public int index;
	[System.Runtime.Serialization.DataMemberAttribute]
	public byte a;
	[System.Runtime.Serialization.DataMemberAttribute]
	public byte r;
	[System.Runtime.Serialization.DataMemberAttribute]
	public byte g;
	[System.Runtime.Serialization.DataMemberAttribute]
	public byte b;
	public ImageColorDiffData(){
		index=0;
		a=0;
		r=0;
		g=0;
		b=0;
	}
	public ImageColorDiffData(int n,Color32 c){
		index=n;
		a=c.a;
		r=c.r;
		g=c.g;
		b=c.b;
	}
	public Color32 ToColor32(){
		return new Color32(r,g,b,a);
	}
	public Color32 ToColor32A(){
		return new Color32(r,g,b,255);
	}
	public Color32 Lerp(Color32 co){
		// Blends from co toward the stored RGB by a/255 and keeps co's alpha. With a=128, co
		// (0,0,0,255) and stored (200,100,0), the result is about (100,50,0,255).
		var wk=Color32.Lerp(co,ToColor32(),alpha);
		wk.a=co.a;
		return wk;
	}
	 /// <summary>
	 /// Derived from a, so it is left out of serialization.
	 /// </summary>
	 [System.Runtime.Serialization.IgnoreDataMemberAttribute]
	public float alpha{
		get{ 
			return a/255.0f;
		}
	}
}
