using UnityEngine;

public class MoveParticles : MonoBehaviour {

    private bool _isMoving;
    private Transform _target;

    private float _speed = 5;

    public void Move(Transform target, float speed)
    {
        print("move");

        _target = target;
        _speed = speed;
        _isMoving = true;
    }

    // Update is called once per frame
    void Update ()
    {
		if (_isMoving && _target != null) {
            // Lerps from the target back toward the current position; at speed*deltaTime of 1 it
            // snaps onto the target.
            transform.position = Vector3.Lerp(_target.position, transform.position, _speed* Time.deltaTime);
        }
	}
}
