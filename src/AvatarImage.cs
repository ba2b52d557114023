using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picture downloaded from url; a new url replaces the picture once it has loaded.
/// </summary>
public class AvatarImage : MonoBehaviour
{
	public RawImage image;

	private string _url;

	public string url
	{
		get { return _url; }
		set
		{
			_url = value;
			image.texture = null;
			if (!string.IsNullOrEmpty(value) && isActiveAndEnabled)
			{
				StartCoroutine(load(value));
			}
		}
	}

	private IEnumerator load(string source)
	{
		WWW www = new WWW(source);
		yield return www;
		if (source == _url)
		{
			image.texture = www.texture;
		}
	}
}
