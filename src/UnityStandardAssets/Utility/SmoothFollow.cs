/*
 * Places this object behind and above a target each frame, easing its yaw and height toward the
 * target's and looking at it. A linecast to the target flags an obstacle, which pulls distance
 * toward 1 and height toward 0.5 until the line is clear; then they grow back toward 4 and 2.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		[SerializeField]
		public float distance = 4f;

		[SerializeField]
		public float height = 2f;

		[SerializeField]
		public float rotationDamping;

		[SerializeField]
		public float heightDamping;

		[SerializeField]
		private Transform target;

		/// <summary>
		/// Set at the end of each LateUpdate from the linecast and read at the start of the next,
		/// so the zoom reacts one frame late.
		/// </summary>
		private bool existaObstacole;

		private void LateUpdate()
		{
			if (!target)
			{
				return;
			}
			float wantedRotationAngle = this.target.eulerAngles.y;
			float wantedHeight = this.target.position.y + this.height;
			float currentRotationAngle = base.transform.eulerAngles.y;
			float y = base.transform.position.y;
			// Damping times deltaTime is the lerp fraction: with rotationDamping 3 at 60 fps each
			// frame closes 5% of the remaining angle, and a damping of 0 leaves the angle
			// unchanged.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, this.rotationDamping * Time.deltaTime);
			y = Mathf.Lerp(y, wantedHeight, this.heightDamping * Time.deltaTime);
			Quaternion rotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
			if (this.existaObstacole)
			{
				if (this.distance > 1f)
				{
					// While the yaw lags the target by under 10 degrees, distance shrinks by one
					// unit per second; otherwise it snaps straight to 1.
					if (Mathf.Abs(Mathf.DeltaAngle(currentRotationAngle, wantedRotationAngle)) < 10f)
					{
						this.distance -= Time.deltaTime;
					}
					else
					{
						this.distance = 1f;
					}
				}
				if (this.height > 0.5f)
				{
					if (Mathf.Abs(Mathf.DeltaAngle(currentRotationAngle, wantedRotationAngle)) < 10f)
					{
						this.height -= Time.deltaTime;
					}
					else
					{
						this.height = 0.5f;
					}
				}
			}
			else
			{
				if (this.distance < 4f)
				{
					this.distance += Time.deltaTime;
				}
				if (this.height < 2f)
				{
					this.height += Time.deltaTime;
				}
			}
			base.transform.position = target.position;
			// Steps back from the target along the eased yaw, then overwrites y with the eased
			// height.
			base.transform.position -= rotation * Vector3.forward * this.distance;
			base.transform.position = new Vector3(base.transform.position.x, y, base.transform.position.z);
			base.transform.LookAt(this.target);
			Debug.DrawLine(base.transform.position, this.target.position);
			RaycastHit raycastHit;
			if (Physics.Linecast(base.transform.position, this.target.position, out raycastHit))
			{
				MonoBehaviour.print(raycastHit.collider.gameObject.name);
				int layer = raycastHit.collider.gameObject.layer;
				// A hit on layer 0, 10, 11 or 12 marks an obstacle, layer 14 clears it, and any
				// other layer leaves the flag as it was.
				if (layer != 0)
				{
					if (layer != 10)
					{
						if (layer != 11)
						{
							if (layer != 12)
							{
								if (layer == 14)
								{
									this.existaObstacole = false;
								}
							}
							else
							{
								this.existaObstacole = true;
							}
						}
						else
						{
							this.existaObstacole = true;
						}
					}
					else
					{
						this.existaObstacole = true;
					}
				}
				else
				{
					this.existaObstacole = true;
				}
			}
			else
			{
				this.existaObstacole = false;
			}
		}
	}
}
