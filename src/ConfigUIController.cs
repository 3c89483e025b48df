/*
 * Shows and toggles the audio settings held by ConfigurationService. Start copies the stored
 * volumes into the sliders and dims each button whose channel is off. The click handlers flip the
 * stored flag and redraw the button.
 */
using UnityEngine;
using UnityEngine.UI;

using calvolor.services;

public class ConfigUIController : MonoBehaviour {

		private ConfigurationService _configurationService;
		[SerializeField]
		private Slider _soundSlider;
		[SerializeField]
		private Slider _musicSlider;

		[SerializeField]
		private Image _soundButton;
		[SerializeField]
		private Image _musicButton;

		void Start() {
				_configurationService = ServiceManager.GetInstance().GetService<ConfigurationService>();
				_soundSlider.value = _configurationService.SoundsVolume;
				_musicSlider.value = _configurationService.MusicVolume;

				// Only alpha changes and the button keeps its own RGB, with full opacity when
				// enabled and 0.4 when disabled.
				_soundButton.color = new Color(_soundButton.color.r, _soundButton.color.g, _soundButton.color.b, _configurationService.SoundStatus ? 1 : .4f);
				_musicButton.color = new Color(_musicButton.color.r, _musicButton.color.g, _musicButton.color.b, _configurationService.MusicStatus ? 1 : .4f);
		}

		public void OnSoundClick() {
			// The flag is flipped before the colour is recomputed, so the alpha reflects the new
			// value.
			_configurationService.SoundStatus = !_configurationService.SoundStatus;
			_soundButton.color = new Color(_soundButton.color.r, _soundButton.color.g, _soundButton.color.b, _configurationService.SoundStatus ? 1 : .4f);
		}

		public void OnMusicClick() {
			_configurationService.MusicStatus = !_configurationService.MusicStatus;
			_musicButton.color = new Color(_musicButton.color.r, _musicButton.color.g, _musicButton.color.b, _configurationService.MusicStatus ? 1 : .4f);
		}

}
