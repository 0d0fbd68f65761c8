/*
 * Keeps one audio object alive across scenes. Its required AudioSource plays music, and extra
 * AudioSources are added to the same object for effects. Volumes and on/off flags are seeded into
 * PlayerPrefs on first run and loaded in Awake, and the volumes are saved again in OnDisable.
 * Effects come from two lists: the inspector array, played by playSoundEffect, and a per-scene
 * list filled through AddFX, played by PlaySoundEffect and emptied on each level load.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Entry i is the source made in Awake for m_soundEffects[i], which playSoundEffect relies on.
	/// </summary>
	List<AudioSource> audioSources = new List<AudioSource>();
	/// <summary>
	/// Kept index for index with soundFX; AddFX fills both and OnLevelWasLoaded clears both.
	/// </summary>
	List<AudioSource> audioSourcesSFX = new List<AudioSource>();
	static AudioManager m_instance;
	static AudioSource m_defaultEmitter;

	List<AudioClip> soundFX = new List<AudioClip>();


	[SerializeField] AudioClip[] m_soundEffects;

	public BackgroundMusic BGMMusic;

	[SerializeField] public float m_musicVolume = 1.0f;
	[SerializeField] public float m_soundVolume = 1.0f;

	[SerializeField] bool m_musicEnabled = true;
	[SerializeField] bool m_soundEnabled = true;

	public static AudioManager instance
	{
		get
		{
			// The instance is found by a scene search on first use; if none exists, the error is
			// logged and null is returned.
			if( !m_instance )
			{
				m_instance = FindObjectOfType( typeof( AudioManager ) ) as AudioManager;
				if( !m_instance )
					Debug.LogError( "Missing AudioManager" );
			}

			return m_instance;
		}
	}

	public bool musicEnabled
	{
		get { return m_musicEnabled; }
		set
		{
			m_musicEnabled = value;
			// This needs m_defaultEmitter, which Awake assigns before it first sets this property;
			// turning music off disables the music AudioSource itself.
			m_defaultEmitter.enabled = value;
		}
	}

	public bool soundEnabled
	{
		get { return m_soundEnabled; }
		set { m_soundEnabled = value; }
	}

	public static AudioSource defaultEmitter { get { return m_defaultEmitter; } }

	void Awake()
	{
		m_defaultEmitter = this.gameObject.GetComponent<AudioSource>();

		// On first run, defaults of full volume and enabled are stored so the reads below find
		// keys.
		if( PlayerPrefs.HasKey( "MusicVolume" ) == false ) PlayerPrefs.SetFloat( "MusicVolume", 1.0f );
		m_musicVolume = PlayerPrefs.GetFloat( "MusicVolume", 1.0f );
		if( PlayerPrefs.HasKey( "MusicEnabled" ) == false ) PlayerPrefs.SetInt( "MusicEnabled", 1 );
		musicEnabled = ( PlayerPrefs.GetInt( "MusicEnabled" ) == 1 ) ? true : false;

		if( PlayerPrefs.HasKey( "SoundVolume" ) == false ) PlayerPrefs.SetFloat( "SoundVolume", 1.0f );
		m_soundVolume = PlayerPrefs.GetFloat( "SoundVolume", 1.0f );
		if( PlayerPrefs.HasKey( "SoundEnabled" ) == false ) PlayerPrefs.SetInt( "SoundEnabled", 1 );
		soundEnabled = ( PlayerPrefs.GetInt( "SoundEnabled" ) == 1 ) ? true : false;

		Object.DontDestroyOnLoad( this.gameObject );

		foreach ( AudioClip clip in m_soundEffects ){
			AddAudioSources (clip);
		}
	}

	public void AddAudioSources( AudioClip clip ){
		AudioSource source = this.gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		audioSources.Add (source);
		source.clip = clip;

	}

	public void AddFX( AudioClip clip ){
		AudioSource source = this.gameObject.AddComponent<AudioSource>();
		source.playOnAwake = false;
		audioSourcesSFX.Add (source);
		source.clip = clip;
		soundFX.Add (clip);
	}

	void Update()
	{
		// Other scripts change music volume by assigning m_musicVolume; setting 0.5 takes effect
		// here on the next frame.
		if( m_musicVolume != m_defaultEmitter.volume )
		{
			
			m_defaultEmitter.volume = m_musicVolume;
		}
	}

	public void playMusic( AudioClip p_clip, bool p_isLooping )
	{
		m_defaultEmitter.clip = p_clip;
		m_defaultEmitter.loop = p_isLooping;
		m_defaultEmitter.volume = m_musicVolume;
		if( m_musicEnabled ) m_defaultEmitter.Play();
	}

	public void StopMusic()
	{
		if (m_musicEnabled)
			m_defaultEmitter.Stop ();
	}

	/// <summary>
	/// Each looping clip gets one AudioSource, reused by later calls; nothing here stops or removes it.
	/// </summary>
	public void playSound( AudioClip p_clip, bool p_isLooping )
	{
		if (!p_isLooping) {
			if (m_soundEnabled) {
				m_defaultEmitter.PlayOneShot (p_clip);
			}
		} 
		else {
			// Reuses an earlier looping source for the same clip; the music source is excluded
			// even if it loops this clip.
			foreach( AudioSource looping in instance.gameObject.GetComponents<AudioSource>() ) {
				if( looping != m_defaultEmitter && looping.loop && looping.clip == p_clip ) {
					if( m_soundEnabled && !looping.isPlaying ) looping.Play();
					return;
				}
			}
			AudioSource source = instance.gameObject.AddComponent<AudioSource>();
			source.minDistance = 10.0f;
			source.clip = p_clip;
			source.volume = m_soundVolume;
			if (m_soundEnabled) {
				source.Play ();
			}
			// This is set in the same call as Play, so the search above finds this source next
			// time.
			source.loop = true;
			
		}
	}

	public void playSoundEffect( int p_index )
	{
		if( p_index >= m_soundEffects.Length )
		{
			Debug.LogError( "AudioManager.playSoundEffect(int): Invalid index! No sound effect played." );
			return;
		}
		// audioSources has an entry for each valid index because Awake adds one source per array
		// element.
		if( m_soundEnabled ) audioSources[p_index].PlayOneShot( m_soundEffects[p_index], 0.7f );
	}

	public void PlaySoundEffect( int p_index )
	{
		// Any index at or past the list length, such as one used before AddFX has run in a new
		// scene, is ignored.
		if( p_index >= soundFX.Count )
		{
			return;
		}
		if( m_soundEnabled ) audioSourcesSFX[p_index].PlayOneShot(soundFX[p_index], 0.7f );
	}

	public void playSoundAtPoint( AudioClip p_clip, Vector3 p_position )
	{
		AudioSource source = instance.gameObject.AddComponent<AudioSource>();
		source.clip = p_clip;
		source.volume = m_soundVolume;
		if( m_soundEnabled ) AudioSource.PlayClipAtPoint( p_clip, p_position );
		// The added component is removed after the clip's length in seconds; PlayClipAtPoint plays
		// the sound on its own temporary object.
		Object.Destroy( source, source.clip.length );
	}

	void OnDestroy()
	{
		m_instance = null;
	}

	void OnDisable()
	{
		PlayerPrefs.SetFloat( "MusicVolume", m_musicVolume );
		PlayerPrefs.SetFloat( "SoundVolume", m_soundVolume );
	}

	public void PlayChangeBGM(int index){
		BGMMusic.changeBGM (index);
	}

	public void BackToRealBGM(){
		BGMMusic.backtodefault ();
	}

	void OnLevelWasLoaded(int level){
		// Scenes that need these effects must call AddFX again after loading, as Fish.Start does.
		foreach( AudioSource child in audioSourcesSFX ) {
			Destroy(child);
		}
		audioSourcesSFX.Clear ();
		soundFX.Clear ();

		// Level 2 gets half music volume and every other level full volume; Update applies it.
		if (level == 2) {
			m_musicVolume = 0.5f;
		} else {
			m_musicVolume = 1;
		}
	}
}
