/*
 * Static helpers that look up a tween or label component on the given widget and, if found, set
 * its values and restart it. A widget lacking that component is left unchanged.
 */
using UnityEngine;

public class NGUIHelper:MonoBehaviour {


	public static void OnUITweenColor( GameObject uiWidget, float fadeTime, Color fromColor, Color toColor )
	{
		TweenColor tw = uiWidget.GetComponent<TweenColor>();		
		if( tw != null )
		{
			tw.from = fromColor;
			tw.to = toColor;
			tw.duration = fadeTime;
			tw.Reset();
			tw.Play( true ); 
		}
		
	}
	
	public static void OnUITweenPosition( GameObject uiWidget, float delay, Vector2 fromPos, Vector2 toPos )
	{
		// Passes -1 as depth, so both ends of the tween sit at z = -1.
		OnUITweenPosition( uiWidget, delay, fromPos, toPos, -1f );	
	}
	
	public static void OnUITweenPosition( GameObject uiWidget, float delay, Vector2 fromPos, Vector2 toPos, float depth )
	{
		TweenPosition tw = uiWidget.GetComponent<TweenPosition>();
		
		if( tw != null )
		{
			// The 2D points gain depth as z at both ends; e.g. (10,20) with depth -1 becomes
			// (10,20,-1).
			tw.from = new Vector3( fromPos.x, fromPos.y, depth );
			tw.to = new Vector3( toPos.x, toPos.y, depth );
			// The parameter named delay becomes the tween's duration.
			tw.duration = delay;
			tw.Reset();
			tw.Play( true );	
		}
	}
	
	public static void OnUITweenScale( GameObject uiWidget, float delay, Vector2 fromScale, Vector2 toScale )
	{
		OnUITweenScale( uiWidget, delay, fromScale, toScale, -1f );	
	}
	
	public static void OnUITweenScale( GameObject uiWidget, float delay, Vector2 fromScale, Vector2 toScale, float depth )
	{
		TweenScale tw = uiWidget.GetComponent<TweenScale>();
		
		if( tw != null )
		{
			// The z of both scales is set to depth, so the short overload scales z at -1.
			tw.from = new Vector3( fromScale.x, fromScale.y, depth );
			tw.to = new Vector3( toScale.x, toScale.y, depth );
			tw.duration = delay;
			tw.Reset();
			tw.Play( true );	
		}
	}
	
	public static void OnUILabelSetText( GameObject uiLabel, string txt )
	{
		UILabel label = uiLabel.GetComponent<UILabel>();
		
		if( label != null )
		{
			label.text = txt;
		}
	}
	
}
