/*
 * A settings panel toggle with music and effects volume sliders. Start copies the stored volumes
 * from GameData onto the music source, the effect sources and the sliders. The change handlers
 * write back to both the sources and GameData, so the values carry across scenes.
 */
using UnityEngine.UI;
using UnityEngine;

public class SettingsButton : MonoBehaviour
{
    public GameObject tab;
    public Slider volumeSlider;
    public Slider FXSlider;
    public AudioSource audio;
    public AudioSource[] FXSources;

    private void Start() {
        this.audio.volume = GameData.Volume;
        // The slider is read back from the audio source after its volume is assigned.
        this.volumeSlider.value = this.audio.volume;
        foreach (AudioSource source in this.FXSources) {
            source.volume = GameData.FXVolume;
        }
        this.FXSlider.value = GameData.FXVolume;
    }

    public void onButtonClick() {
        // Each click flips the panel between shown and hidden.
        this.tab.SetActive(!this.tab.activeSelf);
    }

    public void onVolumeChange() {
        this.audio.volume = this.volumeSlider.value;
        GameData.Volume = this.audio.volume;
    }

    public void onFXChange() {
        foreach (AudioSource source in this.FXSources) {
            source.volume = this.FXSlider.value;
        }
        GameData.FXVolume = this.FXSlider.value;
    }

}
