/*
 * Drives the ball and routes its collisions into game flow. While jumpUp is set, each physics step
 * pushes the ball upward. Touching a Platform-tagged object sets jumpUp, plays sound, haptics and
 * particles, and removes that platform half a second later, and leaving the platform clears
 * jumpUp. Death and Complete tags clear jumpUp and pass control to GameManager's GameOver or
 * GameWin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.NiceVibrations;

public class Bounce : MonoBehaviour
{
    public bool jumpUp;
    public int speed;

    private Rigidbody rb;
    public ParticleSystem Splat;

    void Start()
    {
        jumpUp = false;
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        if (jumpUp)
        {
            // The velocity is replaced rather than added to. It scales with the physics step, so a
            // speed of 1000 at a 0.02 s step gives 20 units per second upward.
            rb.velocity = Vector3.up * Time.deltaTime * speed;
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Platform"))
        {
            jumpUp = true;
            AudioManager.instance.BounceSound();
            Debug.Log("Hit");
            MMVibrationManager.Haptic(HapticTypes.Selection);
            StartCoroutine(DestroyPlatform(col.gameObject));
            Splat.Play();
            
        }
        if (col.gameObject.CompareTag("Death"))
        {
            jumpUp = false;
            AudioManager.instance.GameOverSound();
            Destroy(col.gameObject);
            GameManager.instance.GameOver();
        }
        if (col.gameObject.CompareTag("Complete"))
        {
            jumpUp = false;
            AudioManager.instance.GameWinSound();
            GameManager.instance.GameWin();
        }
    }
    
    public void OnCollisionExit(Collision col)
    {
        if (col.gameObject.CompareTag("Platform"))
        {
            jumpUp = false;
        }
    }

    IEnumerator DestroyPlatform(GameObject go)
    {
        yield return new WaitForSeconds(0.5f);
        // The parent is destroyed, so the whole platform piece goes, not just the child that was
        // hit.
        Destroy(go.transform.parent.gameObject);
    }
}
