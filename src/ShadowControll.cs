/*
 * Shows the shadow sprite at full alpha only while all three ShadowCollider flags report contact
 * and hides it otherwise, writing the colour only when the alpha actually changes.
 */
using UnityEngine;

public class ShadowControll : MonoBehaviour
{
	public ShadowCollider shadowCollider;

	public tk2dSprite sprite;

	private void Start()
	{
	}

	private void Update()
	{
		if (shadowCollider != null) {
			if (!shadowCollider.collisionRight || !shadowCollider.collisionLeft || !shadowCollider.collisionCenter) {
				if (sprite.color.a != 0f) {
					sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0f);
				}
			}
			else if (sprite.color.a != 1f) {
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1f);
			}
		}
	}
}
