// Stands in for the framework's sounds and player (kairo.unity.ui.Sound, SoundPlayer): silent, keeping play state, volume and mute.
namespace kairo.unity.ui {
	public class Sound {
		public const int PLAYING = 2;
		internal int loop_, state_;

		public int GetState() { return state_; }
		// -1 repeats for ever
		public void SetLoop(int n) { loop_ = n; }
		public void SetSoundType(int type) {}
		public void Stop() { state_ = 0; }
	}

	public class SoundPlayer {
		private static SoundPlayer instance_;
		private readonly int[] volume_ = { 255, 255 };
		private readonly bool[] mute_ = new bool[2];

		public static SoundPlayer GetInstance() {
			if(instance_ == null) instance_ = new SoundPlayer();
			return instance_;
		}

		// silence: a repeating sound stays playing until stopped, any other ends at once
		public void Play(Sound s) { if(s.loop_ < 0) s.state_ = Sound.PLAYING; }
		public void SetVolume(int channel, int volume) { volume_[channel] = volume; }
		public void SetMute(int channel, bool mute) { mute_[channel] = mute; }
		public void ReflectVolumeAndMute() {}
	}
}
