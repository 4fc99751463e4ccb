using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void ManagersPlaysMenuMusicAndShowsMainMenuWithPlaySelected()
	{
		Managers managers = Play.Start();

		AudioSourceScript music = managers.GetComponentInChildren<AudioSourceScript>();
		Assert.Equal(AudioManager.Audio.MenuMusic, music.playingAudio);
		Assert.True(music.audio.isPlaying && music.audio.loop);
		Assert.Equal(managers.audioManager.music, music.audio.volume, 3);
		Assert.Equal(Animating_Window.WindowType.MAIN_MENU, Play.Window(managers));
		Assert.Same(managers.resourceManager.selectedSkin.button, Play.Drawn("Play").style);
	}
}
