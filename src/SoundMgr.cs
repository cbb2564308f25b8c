/*
 * Each sound name gets its own AudioSource on this object, so replaying a name restarts that
 * source while different names can overlap. A name with no clip plays nothing and gets no source.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips "Sound/" + name through ResourcesAssetMgr, one AudioSource per sound name.
/// </summary>
public class SoundMgr : SingleTon<SoundMgr>
{
	private Dictionary<string, AudioSource> m_sources = new Dictionary<string, AudioSource>();

	public void PlaySound(string name, float delay = 0)
	{
		AudioClip clip = SingleTon<ResourcesAssetMgr>.inst.Get("Sound/" + name) as AudioClip;
		if (clip == null)
		{
			return;
		}

		AudioSource src;
		// A source destroyed after it was stored compares equal to null, so a new one is added.
		if (!m_sources.TryGetValue(name, out src) || src == null)
		{
			src = gameObject.AddComponent<AudioSource>();
			m_sources[name] = src;
		}

		src.clip = clip;
		src.PlayDelayed(delay);
	}

	public void StopSound(string name)
	{
		AudioSource src;
		if (m_sources.TryGetValue(name, out src) && src != null)
		{
			src.Stop();
		}
	}
}
