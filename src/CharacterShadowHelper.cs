/*
 * Forwards this object's OnPreCull and OnPostRender camera callbacks to the CharacterShadow
 * component on its parent, looking it up on every call.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
	void OnPreCull()
	{
		CharacterShadow _characterShadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
		_characterShadow.OnPreCull();
	}
	
	void OnPostRender()
	{
		CharacterShadow _characterShadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
		_characterShadow.OnPostRender();
	}

}
