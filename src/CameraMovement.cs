/*
 * Rolls the camera back and forth around its z axis for a set number of swings, then levels it
 * again. Either public method arms the shake through Reset, which stores speed and amplitude and
 * restarts the offset at zero moving positive. LateUpdate then advances the roll each frame, after
 * other scripts' Update calls.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	float shakingSpeed;
	float shakingOffset;
	int rotationShakeNumber;
	float offset;
	bool shakeIt;
	int shakingDirection;

	void Start ()
	{
		shakeIt = false;
	}

	void LateUpdate ()
	{
		if (shakeIt) {
			// The offset moves in the current direction until it passes the amplitude, then the
			// direction flips and one swing is counted. With amplitude 5 it goes 0 to 5, back to
			// -5, then to 5, until the count reaches zero.
			if (shakingDirection * offset < shakingOffset) {
				offset += shakingDirection * shakingSpeed * Time.deltaTime;
			} else {
				shakingDirection *= -1;
				rotationShakeNumber--;
			}
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, offset);
			if (rotationShakeNumber == 0) {
				shakeIt = false;
				shakingDirection *= -1;
				transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, 0);
			}
		}
	}

	public void ShakeCameraRotation (int times, float shakingSpeed, float shakingOffset)
	{
		rotationShakeNumber = times;
		Reset (times, shakingSpeed, shakingOffset);
	}

	void Reset (int times, float shakingSpeed, float shakingOffset)
	{
		rotationShakeNumber = times;
		this.shakingSpeed = shakingSpeed;
		this.shakingOffset = shakingOffset;
		shakeIt = true;
		offset = 0;
		shakingDirection = 1;
	}

	public void ShakeCameraPosition (int times, float shakingSpeed, float shakingOffset)
	{
		Reset (times, shakingSpeed, shakingOffset);
	}
}
