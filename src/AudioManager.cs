/*
 * Plays named clips on string-named channels, where each channel owns a growing pool of
 * AudioSource components on the manager's own GameObject. Clips are registered once with LoadAudio
 * and then played with PlayAudio. PlayAudio reuses an idle source in the channel, or adds a new
 * one that takes the channel's mute and volume. A channel's source list is shared between the
 * audioSource list and channelAudioSource, while channelMute and channelVolume hold its settings.
 * Pausing leaves a source's time above zero and stopping leaves it at zero, which is how PlayAudio
 * and the resume methods tell paused and free sources apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class AudioManager : MonoBehaviour {
	[NonSerialized]
	private static AudioManager instance;
	// each list is an audio source channel
	private List<List<AudioSource>> audioSource;
	
	private Hashtable channelMute;
	private Hashtable channelVolume;
	private Hashtable channelAudioSource;

	private Hashtable audioClip;
	
	public static AudioManager GetInstance() {
		if(instance)
		{
			return instance;
		}
		else
		{
			GameObject gameObject = new GameObject();
			gameObject.name = "AudioManager";
			instance = (AudioManager)gameObject.AddComponent(typeof(AudioManager));
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			return instance;
		}
	}

	/// <summary>
	/// Awake runs when GetInstance adds the component, so the tables exist before any other call.
	/// </summary>
	public virtual void Awake () {
		audioSource = new List<List<AudioSource>>();
		audioClip = new Hashtable ();
	
		channelMute = new Hashtable ();
		channelVolume = new Hashtable ();
		channelAudioSource = new Hashtable ();
	}

	public virtual void LoadAudio(string name, string path) {
		LoadAudio(name, Resources.Load(path, typeof(AudioClip)) as AudioClip);
	}

	public virtual void LoadAudio(string name, AudioClip au) {
		// A duplicate name keeps the first clip and only logs a warning.
		if(!audioClip.ContainsKey(name)) {
			audioClip.Add(name, au);
		} else
			Debug.LogWarning("The name had been taken by " + name);
	}

	public virtual void PlayAudio(string name, string channel) {
		PlayAudio(name, channel, false, false, false);
	}

	public virtual void PlayAudio(string name, string channel, bool resume) {
		PlayAudio(name, channel, resume, false, false);
	}

	public virtual void PlayAudio(string name, string channel, bool resume, bool loop) {
		PlayAudio(name, channel, resume, loop, false);
	}

	/// <summary>
	/// With over set, a source already holding a clip of the same name is restarted instead of a
	/// new one being started.
	/// </summary>
	public virtual void PlayAudio(string name, string channel, bool resume, bool loop, bool over) {
		
		// When no channel exists yet, the requested one is created here, so the Contains check
		// below passes.
		if(audioSource.Count==0){
			AddChannel(channel);
		}
		
		if(audioClip.ContainsKey(name)) {
			if(channelAudioSource.Contains(channel))
			{
				foreach(AudioSource source in (List<AudioSource>) channelAudioSource[channel])
				{
					
					if(over && source.clip.name.Equals((audioClip[name] as AudioClip).name))
					{
						source.Stop();
						source.Play();
						source.loop = loop;
						return;
					}
					
					// A paused source has time above 0 and is skipped, so its position is left for
					// ResumeChannel.
					if(!source.isPlaying && source.time == 0)
					{
						source.clip = audioClip[name] as AudioClip;
						
						if(resume)
						{
							source.Play((ulong)source.time);
						}
						else
						{
							source.Play();
						}
						source.loop = loop;
						
						return;
					}
				}
				// If all audio source on the channnel are playing, initialize a new one
				AddAudioSource(channel);
				
				List<AudioSource> temp = channelAudioSource[channel] as List<AudioSource>;
				int size = temp.Count;
				
				// Example: with two busy sources, the new source is index 2 (Count 3 minus 1).
				temp[size - 1].clip = audioClip[name] as AudioClip;
				temp[size - 1].Play();
				temp[size - 1].loop = loop;
				
			}
			else
			{
				AddChannel(channel);
				// The recursion runs once, because the channel now exists.
				PlayAudio(name, channel, resume, loop, over);
				return;
			}
		} else {
			Debug.Log("music not found!!" + name);
		}
	}

	// forced pause, unpause until this command is called
	public virtual void StopAudio(string name, string channel) {
		StopAudio(name, channel, false);
	}

	/// <summary>
	/// Acts on the first playing source of the channel whatever its clip; name only appears in the
	/// log. A missing channel makes the foreach throw.
	/// </summary>
	public virtual void StopAudio(string name, string channel, bool stop) {
		foreach(AudioSource source in (List<AudioSource>)channelAudioSource[channel])
		{
			if(source.isPlaying)
			{
				if(stop)
				{
					source.Stop();	
				}
				else
				{
					source.Pause();
				}
				break;
			}
			Debug.LogWarning("Audio " + name + " in channel " + channel + " is already stopped!");
		}
	}

	public virtual void AddAudioSource (string channel) {
		AudioSource temp = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		temp.mute = (bool)channelMute[channel];
		// Convert.ToSingle is needed because AddChannel stores volume as a boxed int 1, which a
		// direct float cast would reject.
		temp.volume = Convert.ToSingle(channelVolume[channel]);

		temp.loop = false;
		temp.playOnAwake = false;
		(channelAudioSource[channel] as List<AudioSource>).Add(temp);
	}

	public virtual void AddChannel (string name) {
		// The same list object goes into audioSource and channelAudioSource, so sources added
		// through either are seen by both.
		if(channelAudioSource[name] == null) {
			channelMute.Add(name, false);
			channelVolume.Add(name, 1);
			audioSource.Add(new List<AudioSource>());
			channelAudioSource.Add(name, audioSource[audioSource.Count -1]);
		} else 
			Debug.LogWarning("Channel " + name + " already exist!!");
	}

	// initial mute (T/F) & volume for channel
	public virtual void EditChannel (string channel, bool mute, float volume){
		if(channelAudioSource[channel] == null){
			AddChannel(channel);
		}
		
		channelMute[channel] = mute;
		
		channelVolume[channel] = volume;
		
		List<AudioSource> temp = channelAudioSource[channel] as List<AudioSource>;
		
		// Sources created later take the new settings through AddAudioSource.
		for(int i = 0; i < temp.Count; i++)
		{
			temp[i].mute = (bool)channelMute[channel];
			temp[i].volume = Convert.ToSingle(channelVolume[channel]);
		}
	}

	// forced pause, unpause until this command is called
	public virtual void StopChannel (string channel) {
		StopChannel(channel, false);
	}

	public virtual void StopChannel (string channel, bool stop) {
		List<AudioSource> temp = channelAudioSource[channel] as List<AudioSource>;
		
		for(int i = 0; i < temp.Count; i++)
		{
			// Pause keeps the source's position for ResumeChannel; Stop leaves time at 0, so
			// PlayAudio can reuse the source.
			if(temp[i].isPlaying)
			{
				if(stop)
				{
					temp[i].Stop();
				}
				else
				{
					temp[i].Pause();
				}
			}
		}
	}


	// forced pause, unpause until this command is called
	public virtual void StopAllChannel () {
		StopAllChannel(false);
	}

	public virtual void StopAllChannel (bool stop) {
		List<string> channels = new List<string>();
		
		// Copy all the channel names into channels
		foreach(DictionaryEntry entry in channelAudioSource)
		{
			channels.Add(entry.Key as string);
		}
		
		for(int i = 0; i < channels.Count; i++)
		{
			StopChannel(channels[i], stop);
		}
	}

	public virtual void ResumeChannel (string channel) {
		List<AudioSource> temp = channelAudioSource[channel] as List<AudioSource>;
		
		for(int i = 0; i < temp.Count; i++)
		{
print(temp[i].clip.name + "  ::  " + temp[i].time + "  ::  " + temp[i].isPlaying);
			// Not playing with time above 0 marks a paused source.
			if(!temp[i].isPlaying && temp[i].time > 0)
			{
				temp[i].Play((ulong)temp[i].time);
			}
		}
	}

	public virtual void ResumeAllChannel () {
		// Reads every AudioSource on the object, so sources of all channels are resumed, with no
		// lookup in the tables.
		Component[] temp = gameObject.GetComponents(typeof(AudioSource));
		
		foreach(AudioSource source in temp)
		{
			if(!source.isPlaying && source.time > 0)
			{
				source.Play((ulong)source.time);
			}
		}
	}
	
	public virtual void RemoveChannel (string channel){
		try{
			// An unknown channel gives a null list, and the resulting exception is caught below
			// and logged.
			List<AudioSource> temp = channelAudioSource[channel] as List<AudioSource>;
			
			for(int i = 0; i < temp.Count; i++)
			{
				if(temp[i].isPlaying)
				{
					temp[i].Stop();
				}
				UnityEngine.Object.Destroy(temp[i]);
			}
			
			channelMute.Remove(channel);
			channelVolume.Remove(channel);
			channelAudioSource.Remove(channel);
			
		} catch(Exception) {
			Debug.LogWarning("Invalid channel!");
		}
	}

	public virtual void RemoveAllChannel (){
		List<string> channels = new List<string>();
		
		// Copy all the channel names into channels
		foreach(DictionaryEntry entry in channelAudioSource)
		{
			channels.Add(entry.Key as string);
		}
		
		// The names were copied first because RemoveChannel removes table entries, and changing a
		// Hashtable while enumerating it throws.
		for(int i = 0; i < channels.Count; i++)
		{
			RemoveChannel(channels[i]);
		}
	}

	/// <summary>
	/// Loaded clips are cleared as well, so every clip must be loaded again before it can be
	/// played.
	/// </summary>
	public virtual void ClearAll () {
		Component[] temp = gameObject.GetComponents(typeof(AudioSource));
		
		foreach(AudioSource source in temp)
		{
			UnityEngine.Object.Destroy(source);
		}
		
		audioSource.Clear();
		audioClip.Clear();
		
		channelMute.Clear();
		channelVolume.Clear();
		channelAudioSource.Clear();
	}

	/// <summary>
	/// Prints the channel names separated by two spaces and returns nothing.
	/// </summary>
	public virtual void GetChannel () {
		string tempName = "";
		
		foreach(DictionaryEntry entry in channelAudioSource)
		{
			tempName = tempName + entry.Key + "  ";
		}
		
		print(tempName);
	}

	public virtual bool CheckAudioIsPlaying (string name, string channel) {
		
		if(channelAudioSource[channel] == null)
		{
			Debug.LogWarning("Channel " + channel  + " is not existed!!!");
			return false;
		}
		
		
		List<AudioSource> temp = (List<AudioSource>)channelAudioSource[channel];
		
		for(int i = 0; i < temp.Count; i++)
		{
			// Unlike ReturnClipLength, this also checks that the source's clip exists before
			// comparing names.
			if(temp[i].isPlaying && 
			   audioClip[name] != null &&
			   temp[i].clip &&
			   temp[i].clip.name.Equals((audioClip[name] as AudioClip).name))
			{
				Debug.Log("Audio checked! " + name + " is playing in channel " + channel);
				return true;
			}
		}
		
		Debug.Log("Audio checked! " + name + " is NOT playing in channel " + channel);
		return false;
	}

	public virtual float ReturnClipLength(string name, string channel) {
		if(channelAudioSource[channel] == null)
		{
			Debug.LogWarning("Channel " + channel  + " is not existed!!!");
			return 0;
		}
		
		List<AudioSource> temp = (List<AudioSource>)channelAudioSource[channel];
		
		for(int i = 0; i < temp.Count; i++)
		{
			if(temp[i].isPlaying && 
			   audioClip[name] != null &&
			   temp[i].clip.name.Equals((audioClip[name] as AudioClip).name))
			{
				// Returns the full clip length in seconds, and 0 when the channel is missing or
				// nothing matches.
				return temp[i].clip.length;
			}
		}
		
		Debug.Log("Audio checked! " + name + " is NOT playing in channel " + channel);
		return 0;
	}
}
