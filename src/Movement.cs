/*
 * Controls the player. Start registers it as PlayerVariables.Player, which the other scripts read.
 * Update mirrors it by side and starts a swing on left click that keeps PlayerVariables.combat
 * true for atkSpeed seconds. FixedUpdate aims the weapon pivot at the mouse and sets velocity from
 * WASD.
 */
using System.Collections;
using UnityEngine;

public class Movement : MonoBehaviour {
    public float speed;
    public float atkSpeed;
    public Rigidbody2D rb;
    public GameObject dis;
    public GameObject rotPoint;
    bool can;
    public Sprite[] weapons;
    public static bool side;
    public bool show;
    void Start() {
        PlayerVariables.Player = gameObject;
    }
    public void Update() {
        show = side;
        if(side){
            transform.localScale = new Vector3(-0.4f, 0.4f, 1);
        }
        else{
            transform.localScale = new Vector3(0.4f, 0.4f, 1);
        }
        // can blocks new swings until wait ends, so at most one swing runs at a time.
        if(!can && Input.GetMouseButtonDown(0)){
            PlayerVariables.combat = true;
            can = true;
            GetComponent<Animator>().SetTrigger("Swing");
            StartCoroutine(wait());
        }
    }
    void FixedUpdate(){
        dis.GetComponent<SpriteRenderer>().sprite = weapons[PlayerVariables.Weapon];
        Vector3 mouse = Input.mousePosition;
        mouse = Camera.main.ScreenToWorldPoint(mouse);
        Vector2 direction = new Vector2(mouse.x - rotPoint.transform.position.x, mouse.y - rotPoint.transform.position.y);
        rotPoint.transform.up = direction;
        if (!Input.GetKey("a") && !Input.GetKey("d")) {
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
        if (Input.GetKey("a")) {
            rb.velocity = new Vector2(-speed, rb.velocity.y);
        }
        // Checked after a, so with both a and d held the player moves right; s likewise wins over
        // w.
        if (Input.GetKey("d")) {
            rb.velocity = new Vector2(speed, rb.velocity.y);
        }
        if (!Input.GetKey("w") && !Input.GetKey("s")) {
            rb.velocity = new Vector2(rb.velocity.x, 0);
        }
        if (Input.GetKey("w")) {
            rb.velocity = new Vector2(rb.velocity.x, speed);
        }
        if (Input.GetKey("s")) {
            rb.velocity = new Vector2(rb.velocity.x, -speed);
        }
    }
    IEnumerator wait(){
        yield return new WaitForSeconds(atkSpeed);
        can = false;
        PlayerVariables.combat = false;
    }
}
