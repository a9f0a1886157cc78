/*
 * Moves the player from input with smoothing, turns it toward the movement direction, drives its
 * animation and keeps its y position within plus or minus yLimit. Each enemy collision costs 15
 * health; reaching zero plays the death animation, notifies GameManager and stops further movement
 * and input.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public partial class playerController : MonoBehaviour
{
    public int health = 100;

    public float yLimit = 5f;

    Rigidbody2D _rigidbody;
    Vector2 movementInput;


    Vector2 smoothMovementInput;
    Vector2 smoothMovementVelocity;
    private Animator _animator;

    public GameManager Manager;
    private bool isAlive = true;
    public Text healthText;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        Manager = FindObjectOfType<GameManager>();
    }

    private void FixedUpdate()
    {
        if (!isAlive) return; // Stop updating when the player is dead
        

        SetPlayerVelocity();
        RotateInDirectionOfInput();
        SetAnimation();

        // Pickups can push health over 100; it is capped here once per physics step.
        if(health > 100)
        {
            health = 100;
        }

        healthText.text = "Health: " + health.ToString();

        Vector3 clampedPosition = transform.position;
        clampedPosition.y = Mathf.Clamp(clampedPosition.y, -yLimit, yLimit);
        transform.position = clampedPosition;
    }
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<EnemyMovement>())
        {
            health -= 15;

            
        }

        // The isAlive check makes death handling run once even if more collisions follow.
        if (health <= 0 && isAlive)
        {
            health = 0;
            // Updated here because FixedUpdate returns early after death and would not refresh it.
            healthText.text = "Health: " + health.ToString();
            _animator.SetTrigger("isDead");
            Manager.PlayerDied();
            isAlive = false;
            _rigidbody.velocity = Vector2.zero; // Stop movement
        }
    }

    private void SetAnimation()
    {
        bool isMoving = movementInput != Vector2.zero;
        _animator.SetBool("isMoving", isMoving);
    }

    private void SetPlayerVelocity()
    {
        // Eases toward the input over roughly 0.1 s so starts and stops are not instant.
        smoothMovementInput = Vector2.SmoothDamp(
            smoothMovementInput,
            movementInput,
            ref smoothMovementVelocity,
            0.1f);


        _rigidbody.velocity = smoothMovementInput * speed;
    }

    private void RotateInDirectionOfInput()
    {

        // With no input the last facing is kept instead of turning toward zero.
        if (movementInput != Vector2.zero)
        {
            Quaternion targetRotation = Quaternion.LookRotation(transform.forward, smoothMovementInput);

            Quaternion rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
            _rigidbody.MoveRotation(rotation);
        }
    }

    private void OnMove(InputValue inputValue)
    {
        // Input after death is ignored.
        if (!isAlive) return;

        movementInput = inputValue.Get<Vector2>();
    }
}
