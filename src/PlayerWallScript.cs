/*
 * Detects when an airborne player touches a wall and pins them to it. IsWall box-casts rightward
 * against the parent PlayerControlScript's wall layer; a hit freezes the rigidbody and shows the
 * wall sprite, and a miss frees movement again.
 */
using MainGame;
using UnityEngine;

public class PlayerWallScript : MonoBehaviour
{
    [SerializeField] PlayerControlScript playerCS;
    PlayerAnimationManager animationCS;
    public Vector2 boxSizeWall;
    public Vector3 castDistanceWall;

    private void Start()
    {
        // Parent lookups replace any inspector-assigned PlayerControlScript; IsWall dereferences
        // both before it can run.
        this.playerCS = GetComponentInParent<PlayerControlScript>();
        this.animationCS = GetComponentInParent<PlayerAnimationManager>();
    }
    
    public bool IsWall()
    {
        
        if (playerCS.isGround == false && Physics2D.BoxCast(transform.position, boxSizeWall, 0, transform.right, castDistanceWall.x, playerCS.wallLayerMask))
        {

            Debug.Log("rigth");
            Debug.Log(Physics2D.BoxCast(transform.position, boxSizeWall, 0, transform.up, castDistanceWall.x, playerCS.wallLayerMask));
            playerCS.rb.constraints = RigidbodyConstraints2D.FreezePosition;
            animationCS.Wall_Sprite();
            return true;
            
        }
        else
        {
            playerCS.rb.constraints = RigidbodyConstraints2D.None;
            // This overwrites the line above, so after a miss only rotation stays frozen.
            playerCS.rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            return false;
        }
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position + castDistanceWall, boxSizeWall);
    }
}
