/*
 * Starts clip 0 looping through AudioManager; changeBGM loads Resources "BGM"+index (index 2 gives
 * "BGM2") into slot 1 and plays it, so m_clips needs at least two slots.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
	[SerializeField] AudioClip[] m_clips;

	public AudioClip[] clips { get { return m_clips; } }

	private AudioManager m_audioManager;


	void Start()
	{
		m_audioManager = AudioManager.instance;
		m_audioManager.playMusic( m_clips[0], true );
	}

	public void changeBGM(int bgmIndex){
		m_clips [1] = Resources.Load ("BGM"+bgmIndex) as AudioClip;
		m_audioManager.playMusic (m_clips[1], true);
	}

	public void backtodefault(){
		m_audioManager.playMusic( m_clips[0], true );
	}
}
