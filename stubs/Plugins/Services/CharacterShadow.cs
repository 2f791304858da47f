// Stand-in for the CharacterShadow plug-in script (a projected character shadow): nothing is drawn; the camera
// callbacks that CharacterShadowHelper forwards only mark the shadow pass and count the frames drawn.
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{
	bool inShadowPass;
	int framesDrawn;

	public void OnPreCull()
	{
		inShadowPass = enabled;
	}

	public void OnPostRender()
	{
		if (inShadowPass) framesDrawn++;
		inShadowPass = false;
	}
}
