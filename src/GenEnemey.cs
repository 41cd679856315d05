/*
 * Drives one enemy: it wanders around startPos and hunts the player once they come within walkDis
 * of that anchor. In range it strikes for one health every atkspeed seconds, and it takes
 * PlayerVariables.currentDmg at most once per player swing. When health reaches zero it decrements
 * EnemeySpawner.alive and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenEnemey : MonoBehaviour
{
    public float health;
    public float maxhealth;
    public float viewdis;
    public float speed;
    public float Display;
    public float walkDis;
    public float dmg;
    public float atkspeed;
    public float atkdis;
    bool hunting;
    bool newpos;
    bool deal;
    bool nohit;
    public GameObject bar;
    public Vector3 startPos;
    public Vector3 randpos;
    public void Start() {
        // Picks a wander target between 1.1 units below and 1 unit above startPos on each axis.
        randpos = new Vector3(Random.Range(startPos.x + 1, startPos.x - 1.1f), Random.Range(startPos.y + 1, startPos.y - 1.1f), 0);
    }
    public void Update() {
        if(!PlayerVariables.combat){
            // Clearing nohit only while no swing is active limits damage to one hit per swing,
            // across both trigger handlers.
            nohit = false;
        }
        // Bar width is the health fraction, so 3 of 6 health gives scale 0.5.
        bar.transform.localScale = new Vector2(1f/maxhealth * health, 1);
        Display = Vector2.Distance(transform.position, startPos);
        if(!hunting){
            if(Vector2.Distance(startPos, PlayerVariables.Player.transform.position) < walkDis){
                hunting = true;
            }
            transform.position = Vector2.MoveTowards(transform.position, randpos, speed * Time.deltaTime);
            // newpos latches, so only one findnew coroutine waits at a time.
            if(transform.position == randpos && !newpos){
                newpos = true;
                StartCoroutine(findnew());
            }
        }
        else{
            // Hunting stops once the enemy strays past walkDis from its anchor, and chasing halts
            // 0.4 units from the player.
            if(Vector2.Distance(gameObject.transform.position, startPos) > walkDis){
                hunting = false;
            }
            if(Vector2.Distance(transform.position, PlayerVariables.Player.transform.position) > 0.4f){
                transform.position = Vector2.MoveTowards(transform.position, PlayerVariables.Player.transform.position, speed * Time.deltaTime);
            }
            if(!deal && Vector2.Distance(PlayerVariables.Player.transform.position, transform.position) < atkdis){
                PlayerVariables.health -= 1;
                deal = true;
                StartCoroutine(wait());
            }
        }
        if(health <= 0){
            EnemeySpawner.alive--;
            Destroy(gameObject);
        }
    }
    public void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Atk"){
            if(PlayerVariables.combat && !nohit){
                health -= PlayerVariables.currentDmg;
                nohit = true;
            }
        }
    }
    public void OnTriggerStay2D(Collider2D col) {
        if (col.tag == "Atk") {
            if (PlayerVariables.combat && !nohit) {
                health -= PlayerVariables.currentDmg;
                nohit = true;
            }
        }
    }
    IEnumerator findnew(){
        yield return new WaitForSeconds(Random.Range(2f, 5f));
        randpos = new Vector3(Random.Range(startPos.x + 1, startPos.x - 1.1f), Random.Range(startPos.y + 1, startPos.y - 1.1f), 0);
        newpos = false;
    }
    IEnumerator wait(){
        yield return new WaitForSeconds(atkspeed);
        deal = false;
    }
}
