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
            // Moves speed*deltaTime of the way to the target each frame; at 1 it snaps onto it.
            transform.position = Vector3.Lerp(transform.position, _target.position, _speed* Time.deltaTime);
        }
	}
}
