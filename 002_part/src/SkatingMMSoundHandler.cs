/*
 * Menu sound handler: no per-frame update, and grind and roll volumes are set directly.
 */
using UnityEngine;

public class SkatingMMSoundHandler : SkatingSoundHandler
{
	public SkatingMMSoundHandler (){}
	
	public override void Update() {
	}
	
	public void UpdateCommonFx(float grindFX, float rollFX){
		as_grind.volume	= grindFX;
		as_roll.volume 	= rollFX;	
	}
}
