/*
 * Moves a grid cube in one of two ways: player cubes roll 90 degrees over an edge pivot, and
 * pushable cubes slide one cell when a player cube pushes them. Update linecasts the next cell and
 * then rolls, pushes the blocking cube through m_pushCube, or cancels. m_resetPosition then snaps
 * the cube to a half-unit cell center, and endless types keep moving after each step. A stack of
 * CubeRevert snapshots lets the cube glide back to an earlier position, material and tag. Nothing
 * moves while the game is paused, but scale and shadow still update.
 */
using UnityEngine;
using System.Collections.Generic;

public class _cubeBehavior : MonoBehaviour {
	public enum listDirection {none = 0, left = 1, up = 2, right = 3, down = 4};
	[System.Serializable]
	public enum listCubeType {playerCube = 1, playerCubeEndless = 2, pushableCube = 3, pushableCubeEndless = 4};
	public listDirection direction;
	public listCubeType cubeType = listCubeType.playerCube;
	/// <summary>
	/// f_rollSpeed is in degrees per second, so a 90 degree roll takes about 0.12 s.
	/// </summary>
	readonly float f_rollSpeed = 750f, f_pushSpeed = 30f, f_yShadowPosition = 0.45f, f_scaleSpeed = 4f;
	readonly float f_collisionDistance = 1f, f_pushableThresh = 0.01f;
	readonly int i_pushDistance = 1;
	_gameState GameState;
	/// <summary>
	/// m_checkCollisions fills this, and Update reads the collider from the most recent check.
	/// </summary>
	RaycastHit hit;
	public bool b_isMoving = false, b_isOnTargetPosition = false;
	float f_yOrigin;
	/// <summary>
	/// On a failed push the shake scale is added to the full scale, squashing X and Z and
	/// stretching Y. Update's scale lerp then eases the cube back.
	/// </summary>
	Vector3 v3_originalScale = Vector3.zero, v3_shakeScale = new Vector3(-0.1f, 1f, -0.1f);
	GameObject go_leftCollider, go_rightCollider, go_upCollider, go_downCollider;
	public Transform tr_pivot, tr_shadow, tr_trails;
	Vector3 v3_targetPosition = Vector3.zero;
	
	// Cube Revert
	bool b_doOnce = true;
	public bool b_revertDone = true;
	Vector3 v3_revertEndPos = Vector3.zero;
	readonly float f_revertThresh = 0.01f, f_revertSpeed = 6f;
	public List<CubeRevert> listReverts = new List<CubeRevert>();
	
	// Use this for initialization
	void Start () {
		// Start at 0
		v3_originalScale = transform.localScale;
		// Starting at zero scale makes the per-frame lerp toward v3_originalScale grow the cube
		// in.
		transform.localScale = Vector3.zero;
		
		// GameState
		f_yOrigin = transform.position.y;
		// Every snap, target and pivot uses f_yOrigin as its height, so cubes never drift
		// vertically.
		GameState = GameObject.FindGameObjectWithTag("GameState").GetComponent<_gameState>();
		v3_targetPosition = transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Wakes the RubberEffect once, on the first frame.
		if(b_doOnce) {
			transform.GetComponent<RubberEffect>().WakeUp();
			b_doOnce = false;
		}
	}
	
	void Update () {
		if(GameState.b_gamePaused == false) {
			#region player movement
			if(cubeType == listCubeType.playerCube || cubeType == listCubeType.playerCubeEndless) { 
				switch(direction) {
					case listDirection.none:
						break;
					default:
						// Decisions are made only while the cube is idle; during a roll, only the
						// rotation below runs.
						if(b_isMoving == false) {
							transform.GetComponent<RubberEffect>().WakeUp();
							
							// Puts the pivot on the bottom edge facing the move direction before
							// the check, so the roll turns around that edge.
							m_fixAxisPositions();
							
							// if blocked
							if(m_checkCollisions(direction)) {
								//if cube hit was pushable
								if(hit.collider.gameObject.GetComponent<_cubeBehavior>()) {
									// Only pushableCube and pushableCubeEndless targets are pushed;
									// a player cube target cancels the roll like a wall.
									if(hit.collider.gameObject.GetComponent<_cubeBehavior>().cubeType == listCubeType.pushableCube || hit.collider.gameObject.GetComponent<_cubeBehavior>().cubeType == listCubeType.pushableCubeEndless) {
										// The direction passed points from the target toward this
										// cube. m_pushCube negates it, so the target moves one
										// cell away from the player.
										if(hit.collider.gameObject.GetComponent<_cubeBehavior>().m_pushCube((transform.position - hit.collider.transform.position).normalized, i_pushDistance)) {
											b_isMoving = true;
											m_createTrail();
											m_playSound();
										} else {
											b_isMoving = false;
											direction = listDirection.none;
										}
									} else {
										b_isMoving = false;
										direction = listDirection.none;
									}
								} else {
									// cancel movement
									b_isMoving = false;
									direction = listDirection.none;
									// A solid collider tagged "Bombable" still stops the roll, and
									// it is also told to drop its item.
									if(hit.collider.tag == "Bombable") {
										hit.collider.gameObject.GetComponent<bombableDropItem>().m_dropItem();
									}
								}
							} else {
								b_isMoving = true;
								m_createTrail();
								m_playSound();
							}
						}
						
						// move
						switch(direction) {
							case listDirection.right:
								transform.RotateAround(tr_pivot.position, Vector3.back, f_rollSpeed * Time.deltaTime);
								// rotation.z here is a quaternion component, not an angle. It
								// reaches about ±0.707 (sin 45°) at a 90 degree turn, so the 0.7
								// threshold ends the roll just short of 90 degrees.
								// m_resetPosition then zeroes the rotation.
								if(transform.rotation.z <= -0.7f) {
									m_resetPosition();
								}
								break;
							case listDirection.left:
								transform.RotateAround(tr_pivot.position, Vector3.forward, f_rollSpeed * Time.deltaTime);
								if(transform.rotation.z >= 0.7f) {
									m_resetPosition();
								}
								break;
							case listDirection.up:
								transform.RotateAround(tr_pivot.position, Vector3.right, f_rollSpeed * Time.deltaTime);
								if(transform.rotation.x >= 0.7f) {
									m_resetPosition();
								}
								break;
							case listDirection.down:
								transform.RotateAround(tr_pivot.position, Vector3.left, f_rollSpeed * Time.deltaTime);
								if(transform.rotation.x <= -0.7f) {
									m_resetPosition();
								}
								break;
						}
						
						break;
				}
			#endregion
			#region pushable movement
			} else {
				// Pushed cubes lerp toward the target, closing 30 × deltaTime of the gap per frame
				// (about half at 60 fps). They stop once within 0.01 units.
				if(Vector3.Distance(transform.position, v3_targetPosition) <= f_pushableThresh && b_isMoving == true) {
					b_isMoving = false;
				} else if(b_isMoving == true){
					transform.position = Vector3.Lerp(transform.position, v3_targetPosition, f_pushSpeed * Time.deltaTime);
				}
			}
			
			#region revert
			// The revert runs after movement in the same frame, so its position overrides that
			// frame's movement.
			if(b_revertDone == false) {
				m_revertMoveBack();
			}
			#endregion
		}
		#endregion
		
		// Change size
		transform.localScale = Vector3.Lerp(transform.localScale, v3_originalScale, f_scaleSpeed * Time.deltaTime);
		
		// update shadow
		m_updateShadowPosition();
	}

	#region revert
	/// <summary>
	/// Holds one snapshot per push: the push number and the cube's position, material and tag at
	/// that moment.
	/// </summary>
	public class CubeRevert {
		public int i_pushNo;
		public Vector3 v3_cubePosition;
		public string s_cubeTag;
		public Material mat_cubeMaterial;

		public CubeRevert() {}
	}
	
	/// <summary>
	/// Records the cube's current state. m_revertInitialize removes the newest entry, so pushes are
	/// undone in reverse order.
	/// </summary>
	public void m_addPushToList(int i_pushNo) {
		CubeRevert cubeRevert = new CubeRevert();
		cubeRevert.i_pushNo = i_pushNo;
		cubeRevert.v3_cubePosition = transform.position;
		cubeRevert.mat_cubeMaterial = renderer.material;
		cubeRevert.s_cubeTag = gameObject.tag;
		
		listReverts.Add(cubeRevert);
	}
	
	public void m_revertInitialize() {
		direction = listDirection.none;
		// Precondition: listReverts must not be empty, or the index Count − 1 is −1 and throws.
		v3_revertEndPos = listReverts[listReverts.Count - 1].v3_cubePosition;
		renderer.material = listReverts[listReverts.Count - 1].mat_cubeMaterial;
		gameObject.tag = listReverts[listReverts.Count - 1].s_cubeTag;
		b_revertDone = false;
		listReverts.RemoveAt(listReverts.Count - 1);
	}
	
	/// <summary>
	/// Glides toward the saved position. Once within 0.01 units it snaps to the cell and sets
	/// b_revertDone, which stops Update calling this.
	/// </summary>
	void m_revertMoveBack() {
		transform.position = Vector3.Lerp(transform.position, v3_revertEndPos, Time.deltaTime * f_revertSpeed);
		if(Vector3.Distance(transform.position, v3_revertEndPos) <= f_revertThresh) {
			m_resetPosition();
			b_revertDone = true;
		}
	}
	#endregion
	
	#region push
	public bool m_pushCube(Vector3 v3_pushDirection, int i_distance) {
		m_playSound();
		RaycastHit collisionHit;
		// v3_pushDirection points toward the pusher, so this checks one unit in the opposite
		// direction. A non-trigger collider there refuses the push and shakes the cube.
		Physics.Linecast(transform.position, transform.position + (v3_pushDirection * -f_collisionDistance), out collisionHit);
		if(collisionHit.collider != null) {
			if(!collisionHit.collider.isTrigger) {
				m_shake();
				return false;
			}
		}
		GameState.m_cubeWasPushed();
		b_isMoving = true;
		// Snaps to a cell center before computing the target. Ceil − 0.5 maps any x in (n−1, n] to
		// n − 0.5, e.g. 2.47 → 2.5 and 2.5 → 2.5.
		transform.position = new Vector3(Mathf.Ceil(transform.position.x) - 0.5f, f_yOrigin, Mathf.Ceil(transform.position.z) - 0.5f);
		// The target is one cell away from the pusher, with its y then forced to f_yOrigin.
		v3_targetPosition = transform.position + (v3_pushDirection * (-i_distance));
		v3_targetPosition = new Vector3(v3_targetPosition.x, f_yOrigin, v3_targetPosition.z);
		transform.GetComponent<RubberEffect>().WakeUp();
		m_createTrail();
		return true;
	}
	#endregion
	
	#region collisions	
	/// <summary>
	/// Linecasts one unit along the cube's local axes. Once a roll has ended the rotation is zero,
	/// so these match the world axes. Trigger colliders do not block, so trigger objects can be
	/// rolled into.
	/// </summary>
	bool m_checkCollisions(listDirection checkDirection) {
		switch(checkDirection) {
			case listDirection.right:
				Physics.Linecast(transform.position, transform.position + transform.right * f_collisionDistance, out hit);
				break;
			case listDirection.left:
				Physics.Linecast(transform.position, transform.position + transform.right * -f_collisionDistance, out hit);
				break;
			case listDirection.up:
				Physics.Linecast(transform.position, transform.position + transform.forward * f_collisionDistance, out hit);
				break;
			case listDirection.down:
				Physics.Linecast(transform.position, transform.position + transform.forward * -f_collisionDistance, out hit);
				break;
		}
		if(hit.collider == null) {
			return false;
		} else {
			if(hit.collider.isTrigger) {
				return false;
			} else {
				return true;
			}
		}
	}
	#endregion
	
	#region reset position
	// Realign Cube Position after pivot roll
	void m_resetPosition() {
		transform.rotation = Quaternion.Euler(Vector3.zero);
		// Runs at the end of every roll and revert: it clears rotation and snaps the cube to the
		// cell center at f_yOrigin. Endless types keep b_isMoving set and keep their direction, so
		// they roll again on the next frame.
		transform.position = new Vector3(Mathf.Ceil(transform.position.x) - 0.5f, f_yOrigin, Mathf.Ceil(transform.position.z) - 0.5f);
		switch(cubeType) {
			case listCubeType.playerCube:
				direction = listDirection.none;
				b_isMoving = false;
				break;
			case listCubeType.playerCubeEndless:
				b_isMoving = true;
				break;
			case listCubeType.pushableCube:
				direction = listDirection.none;
				b_isMoving = false;
				break;
			case listCubeType.pushableCubeEndless:
				b_isMoving = true;
				break;
		}
	}
	#endregion
	
	#region position pivot correctly
	// Adjust transform pivot in relation to cube orientation
	void m_fixAxisPositions() {
		switch(direction) {
			case listDirection.right:
				// The pivot sits half a unit toward the move direction, at f_yOrigin − 0.5, which
				// is the bottom edge the cube tips over.
				if(tr_pivot.position.x != transform.position.x + 0.5f) {
					tr_pivot.position = new Vector3(transform.position.x + 0.5f, f_yOrigin - 0.5f, transform.position.z); 
				}
				break;
			case listDirection.left:
				if(tr_pivot.position.x != transform.position.x - 0.5f) {
					tr_pivot.position = new Vector3(transform.position.x - 0.5f, f_yOrigin - 0.5f, transform.position.z); 
				}
				break;
			case listDirection.up:
				if(tr_pivot.position.z != transform.position.z + 0.5f) {
					tr_pivot.position = new Vector3(transform.position.x, f_yOrigin - 0.5f, transform.position.z + 0.5f); 
				}
				break;
			case listDirection.down:
				if(tr_pivot.position.z != transform.position.z - 0.5f) {
					tr_pivot.position = new Vector3(transform.position.x, f_yOrigin - 0.5f, transform.position.z - 0.5f); 
				}
				break;
		}
	}
	#endregion
		
	#region shadow helper
	void m_updateShadowPosition() {
		// The shadow follows the cube in x and z but stays 0.45 below f_yOrigin, so it does not
		// rise while the cube tips.
		tr_shadow.position = new Vector3(transform.position.x, f_yOrigin - f_yShadowPosition, transform.position.z);
	}
	#endregion
	
	#region shake on fail
	void m_shake() {
		transform.localScale = v3_originalScale + v3_shakeScale;
		transform.GetComponent<RubberEffect>().WakeUp();
	}
	#endregion
	
	#region trails on move
	void m_createTrail() {
		if(cubeType == listCubeType.playerCube) {
			// Picks one of four texture quadrants (offset 0 or 0.5 on each axis) and a random 90
			// degree turn, so repeated trails look different. Only playerCube leaves trails.
			Vector2 v2_imageOffset = new Vector2(Random.Range(0, 2) * 0.5f, Random.Range(0, 2) * 0.5f);
			Quaternion q_rotation = Quaternion.Euler(new Vector3(0, Random.Range(0, 4) * 90, 0));
			GameObject go_trailClone = Instantiate(tr_trails.gameObject, transform.position + new Vector3(0, -0.45f, 0), q_rotation) as GameObject;
			go_trailClone.renderer.material.SetTextureOffset("_MainTex", v2_imageOffset);
		}
	}
	#endregion

	#region sounds on move
	void m_playSound() {
		if(cubeType == listCubeType.playerCube || cubeType == listCubeType.playerCubeEndless) {
			// Finds the audio object by name on every call.
			GameObject.Find("_audioCube").GetComponent<AudioSource>().Play();
		}
		
		if(cubeType == listCubeType.pushableCube || cubeType == listCubeType.pushableCubeEndless) {
			GameObject.Find("_audioWall").GetComponent<AudioSource>().Play();
		}
	}
	#endregion
}
