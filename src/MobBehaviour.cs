/*
 * Runs a mob. Once the world has loaded and a further 3 seconds have passed, it alternates idle
 * pauses with walks to random nearby points, turning to face a target before moving. Aggressive
 * mobs chase the camera within 5 units and swing at it within 2. Damage makes the mob flee or, at
 * zero hitpoints, makes it die.
 */
using UnityEngine;
using System.Collections;

public class MobBehaviour : MonoBehaviour {
	public bool isAggressive;
	public int hitpoints = 3;
	public bool hasBoredAnimation;

	public Animator animator;

	private CharacterMotor motor;
	private CharacterMotorSwimming motorSwimming;
	private CharacterCollider characterCollider;

	private bool isActive;

	private Vector3 targetPosition;
	private bool hasTarget;

	private bool swingingArm;

	IEnumerator Start () {
		if(animator == null) animator = GetComponent<Animator>();

		if(motor == null) motor = GetComponent<CharacterMotor>();
		if(motorSwimming == null) motorSwimming = GetComponent<CharacterMotorSwimming>();
		if(characterCollider == null) characterCollider = GetComponent<CharacterCollider>();
		
		transform.Rotate(Vector3.up, Random.Range(0f, 180f));

		while(!WorldGenerator.Instance.doneInitialLoading)
			yield return null;

		yield return new WaitForSeconds(3);

		isActive = true;
		StartCoroutine(Idle());
	}

	public void SetTarget (Vector3 target) {
		targetPosition = target;
		hasTarget = true;
	}

	void Update () {
		// A mob more than 40 units from the camera does nothing this frame, not even its chase or
		// attack checks.
		if(Vector3.Distance(Camera.main.transform.position, transform.position) > 40) return;

		if(isAggressive && Vector3.Distance(Camera.main.transform.position, transform.position) < 5)
			SetTarget(Camera.main.transform.position);

		// The swingingArm flag stops a new swing starting until the current one finishes; a dying
		// mob does not swing.
		if(!swingingArm && isAggressive && hitpoints > 0 && Vector3.Distance(Camera.main.transform.position, transform.position) < 2) {
			swingingArm = true;
			StartCoroutine(SwingArm());
		}

		if(!isActive || GameStateManager.pause) return;

		if(hasTarget) {
			// Flattening the target to the mob's height keeps the distance and direction
			// horizontal.
			targetPosition.y = transform.position.y;

			if(Vector3.Distance(targetPosition, transform.position) < 1) {
				hasTarget = false;
				// currently stopped
				animator.SetInteger("Walk", 0);
				motor.inputMoveDirection = Vector3.zero;
			}
			else {
				Vector3 dir = targetPosition - transform.position;
				if(Vector3.Angle(dir, transform.forward) > 0.5f) {
					// Uses -cross(dir, forward) as Euler angles. For a horizontal target this is a
					// yaw step of 5 × |dir| × sin(angle) degrees toward it, so a target 4 units
					// away at 90° gives a 20° turn this frame.
					transform.Rotate(-Vector3.Cross(dir, transform.forward) * 5);
					// rotating without walking
					animator.SetInteger("Walk", 0);
					// not moving cause mostly it gets confused and stucks
					motor.inputMoveDirection = Vector3.zero;
				}
				else {
					// moving
					animator.SetInteger("Walk", 2);
					motor.inputMoveDirection = transform.forward * 0.5f;
				}
			}
		}
	}

	IEnumerator SwingArm () {
		if(Random.Range(0f, 1f) > 0.5f) {
			animator.SetTrigger("AttackTrigger");
		}
		else {
			animator.SetTrigger("Attack2Trigger");
		}
		yield return new WaitForSeconds(0.1f);
		// Damage lands only if the camera is still within 2 units 0.1 s after the swing begins.
		// The further 0.6 s holds off the next swing.
		if(Vector3.Distance(Camera.main.transform.position, transform.position) < 2) {
			GameStateManager.Instance.hitpoints--;
		}
		yield return new WaitForSeconds(0.6f);

		swingingArm = false;
	}
	
	IEnumerator Idle () {
		// Integer Random.Range excludes its upper bound, so the two pauses last 0–3 s and 1–4 s.
		yield return new WaitForSeconds(Random.Range(0, 4));

		if(hasBoredAnimation && !hasTarget && Random.Range(0f, 1f) > 0.6f) {
			animator.SetTrigger("BoredTrigger");
		}

		yield return new WaitForSeconds(Random.Range(1, 5));

		StartCoroutine(RandomWalk());
	}

	/// <summary>
	/// Waits out any current target, such as a chase or a flight, then walks to a point within 5
	/// units and returns to Idle. Idle and RandomWalk keep looping this way.
	/// </summary>
	IEnumerator RandomWalk() {
		while(hasTarget) yield return null;
		
		SetTarget(Random.insideUnitSphere * 5 + transform.position);

		while(hasTarget) yield return null;

		StartCoroutine(Idle());
	}

	void RunAway(Vector3 from) {
		// Targets a point 12 units straight away from the given position.
		SetTarget((transform.position - from).normalized * 12 + transform.position);
	}

	public void Damage(int n) {
		hitpoints -= n;
		if(hitpoints <= 0) {
			// Stopping all coroutines ends the idle and walk loop and any swing in progress.
			StopAllCoroutines();
			isActive = false;
			StartCoroutine(Die());
		}
		else {
			RunAway(Camera.main.transform.position);
		}
	}

	IEnumerator Die() {
		animator.SetTrigger("DieTrigger");
		yield return new WaitForSeconds(1);
		Object.Destroy(gameObject);
	}
}
