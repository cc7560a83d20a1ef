using UnityEngine;
using Xunit;

public class SamplesTests
{
	// The effect emits until timeToStopEmit, the component then removes itself, the object goes at timeToDestroy.
	[Fact]
	public void SelfDestroyStopsEmittingThenDestroysTheEffect()
	{
		Scenes.Start("Samples");
		GameObject effect = GameObject.Find("Effect");
		EngineHost.Frames(40);
		Assert.True(effect.particleEmitter.emit);
		EngineHost.Frames(40);
		Assert.False(effect.particleEmitter.emit);
		Assert.Null(effect.GetComponent<SelfDestroy>());
		Assert.True(effect);
		EngineHost.Frames(60);
		Assert.False(effect);
		Assert.Null(GameObject.Find("Effect"));
	}
}
