using UnityEngine;

/// <summary>
/// Shortcuts for GetComponent on a GameObject or Transform. Each returns null when that component
/// is missing.
/// </summary>
internal static class Extensions
{

	public static Animator Animator(this GameObject getAnimaatora){
		return getAnimaatora.GetComponent<Animator>() as Animator;
	}
	
	public static TextMesh TextMesh(this GameObject getAnimaatora){
		return getAnimaatora.GetComponent<TextMesh>() as TextMesh;
	}
	
	public static SpriteRenderer SpriteRenderer(this GameObject getAnimaatora){
		return getAnimaatora.GetComponent<SpriteRenderer>() as SpriteRenderer;
	}
	
	public static Animator Animator(this Transform getAnimaatora){
		return getAnimaatora.GetComponent<Animator>() as Animator;
	}
	
	public static TextMesh TextMesh(this Transform getAnimaatora){
		return getAnimaatora.GetComponent<TextMesh>() as TextMesh;
	}
	
	public static SpriteRenderer SpriteRenderer(this Transform getAnimaatora){
		return getAnimaatora.GetComponent<SpriteRenderer>() as SpriteRenderer;
	}


}
