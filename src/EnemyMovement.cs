/*
 * Steers an enemy each physics step: a wandering heading turns by a random angle every few
 * seconds, is replaced by the direction to the player while PlayerAwareness reports the player
 * nearby, and is bent back inward near screen edges. The body then turns toward that heading at a
 * capped rate and always moves along its own up axis.
 */
using UnityEngine;

public partial class EnemyMovement : MonoBehaviour
{
    public float rotaionSpeed;
    Rigidbody2D _rigidbody;
    PlayerAwareness _playerAwareness;

    private Vector2 _targetDirection;

    public float changeDirection;

    public float screenBorder;

    private Camera _camera;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _playerAwareness = GetComponent<PlayerAwareness>();
        _targetDirection = transform.up;

        _camera = Camera.main;
    }
    private void FixedUpdate()
    {
        UpdateTargetDirection();
        rotateTowardsTarget();
        SetVelocity();
    }

    private void UpdateTargetDirection()
    {
        // Runs before the player check so the wander countdown keeps ticking while chasing.
        randomDirection();
        if (_playerAwareness.AwareOfPlayer)
        {
            _targetDirection = _playerAwareness.DirectionToPlayer;
        }
        enemyOffScreen();
    }

    private void enemyOffScreen()
    {
        Vector2 screenPosition = _camera.WorldToScreenPoint(transform.position);

        // Within screenBorder pixels of an edge and heading outward, that component is flipped to
        // point inward, like a bounce.
        if (screenPosition.x < screenBorder && _targetDirection.x < 0)
        {
            _targetDirection.x = Mathf.Abs(_targetDirection.x);
        }
        else if (screenPosition.x > _camera.pixelWidth - screenBorder && _targetDirection.x > 0)
        {
            _targetDirection.x = -Mathf.Abs(_targetDirection.x);
        }

        if (screenPosition.y < screenBorder && _targetDirection.y < 0)
        {
            _targetDirection.y = Mathf.Abs(_targetDirection.y);
        }
        else if (screenPosition.y > _camera.pixelHeight - screenBorder && _targetDirection.y > 0)
        {
            _targetDirection.y = -Mathf.Abs(_targetDirection.y);
        }

        Vector3 newPosition = transform.position;
        

        // Only when fully off screen is the enemy snapped back to the inset border position.
        if (screenPosition.x < 0 || screenPosition.x > _camera.pixelWidth || screenPosition.y < 0 || screenPosition.y > _camera.pixelHeight)
        {
            newPosition = _camera.ScreenToWorldPoint(new Vector3(
                Mathf.Clamp(screenPosition.x, screenBorder, _camera.pixelWidth - screenBorder),
                Mathf.Clamp(screenPosition.y, screenBorder, _camera.pixelHeight - screenBorder),
                _camera.nearClipPlane));
        }

        transform.position = newPosition;
    }

    private void randomDirection()
    {
        changeDirection -= Time.deltaTime;
        // changeDirection counts down in seconds; on expiry the heading turns by up to 90 degrees
        // either way and a new 1 to 5 second wait is drawn.
        if (changeDirection <= 0)
        {
            Quaternion randomRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(-90f, 90f), transform.forward);
            _targetDirection = randomRotation * _targetDirection;

            changeDirection = UnityEngine.Random.Range(1f, 5f);
        }
    }
    private void rotateTowardsTarget()
    {
        Quaternion targetRotation = Quaternion.LookRotation(transform.forward, _targetDirection);

        // rotaionSpeed is in degrees per second; 180 with a 0.02 s step allows at most 3.6
        // degrees.
        Quaternion rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotaionSpeed * Time.deltaTime);
        _rigidbody.SetRotation(rotation);
    }


    private void SetVelocity()
    {
        _rigidbody.velocity = transform.up * speed;
    }
}
