using UnityEngine;
using System.Collections;

/// <summary>
/// Shortcuts for GetComponent on a GameObject or Transform. Each returns null when that component
/// is missing. Also the Animation plays that the scripts use.
/// </summary>
internal static class Extensions
{

	public static Animator Animator(this GameObject gameObject){
		return gameObject.GetComponent<Animator>();
	}
	
	public static TextMesh TextMesh(this GameObject gameObject){
		return gameObject.GetComponent<TextMesh>();
	}
	
	public static SpriteRenderer SpriteRenderer(this GameObject gameObject){
		return gameObject.GetComponent<SpriteRenderer>();
	}
	
	public static Animator Animator(this Transform transform){
		return transform.GetComponent<Animator>();
	}
	
	public static TextMesh TextMesh(this Transform transform){
		return transform.GetComponent<TextMesh>();
	}
	
	public static SpriteRenderer SpriteRenderer(this Transform transform){
		return transform.GetComponent<SpriteRenderer>();
	}

	public static void PlayFromStart(this Animation animation, string clip){
		animation[clip].normalizedTime = 0;
		animation[clip].speed = 1;
		animation.Play(clip);
	}

	public static void PlayFromEnd(this Animation animation, string clip){
		animation[clip].normalizedTime = 1;
		animation[clip].speed = -1;
		animation.Play(clip);
	}

	/// <summary>
	/// Holds the clip at its first frame.
	/// </summary>
	public static void SetOnStart(this Animation animation, string clip){
		animation[clip].normalizedTime = 0;
		animation[clip].speed = 0;
		animation.Play(clip);
	}

	/// <summary>
	/// One scroll step of a shop row: force below zero plays the clip forward. A row that passes an
	/// end of the clip comes in at the other end and shows the cards one row count (5) on or back.
	/// </summary>
	public static IEnumerator PlayFrame(this Animation animation, string clip, float force, int frames, ShopKartica kartica){
		AnimationState state = animation[clip];
		state.normalizedTime -= force / frames;
		if(state.normalizedTime > 1){
			state.normalizedTime -= 1;
			kartica.MyCurrentCardNum -= 5;
		}else if(state.normalizedTime < 0){
			state.normalizedTime += 1;
			kartica.MyCurrentCardNum += 5;
		}
		yield break;
	}

}
