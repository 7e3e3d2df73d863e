/*
 * Puts one of eight inspector-assigned textures on this object's materials once, at start, chosen
 * by StaticVars.ball. Start caches the object's Renderer components before calling
 * changeBallTexture, which needs them; Update is empty, so later changes to StaticVars.ball have
 * no effect.
 */
using UnityEngine;

public class ChangeTextures : MonoBehaviour {
	public Texture texture1;
	public Texture texture2;
    public Texture texture3;
    public Texture texture4;
    public Texture texture5;
    public Texture texture6;
	public Texture texture7;
	public Texture texture8;

	Renderer[] rend;

	Material[] materials;

	void Start () {
		
		rend = GetComponents <Renderer> ();
		changeBallTexture ();
		

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Values 1 to 8 pick texture1 to texture8, each in an identical block; any other value matches
	/// no block and changes nothing.
	/// </summary>
	void changeBallTexture () {
		if (StaticVars.ball == 1) {

			// Each pass overwrites materials, so afterwards it holds only the last renderer's
			// array; Renderer.materials gives that renderer its own material instances.
			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			// Example: ball 2 on a renderer with two materials sets texture2 as the main texture
			// of both.
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture1;
			}
		}

		if (StaticVars.ball == 2) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture2;
			}

		}

		if (StaticVars.ball == 3) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture3;
			}

		}

		if (StaticVars.ball == 4) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture4;
			}

		}

		if (StaticVars.ball == 5) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture5;
			}

		}

		if (StaticVars.ball == 6) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture6;
			}

		}
		if (StaticVars.ball == 7) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture7;
			}

		}

		if (StaticVars.ball == 8) {

			for (int i = 0; i < rend.Length; i++) {

				materials = rend [i].materials;

			}
			for (int i = 0; i < materials.Length; i++) {
				materials [i].mainTexture = texture8;
			}

		}
	}
}
