/*
 * Every 15 seconds plays the producer animation, adds 25 Hcoins to the UI handler and refreshes
 * its display. The coroutine keeps looping as long as this object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoneyProducerTower : MonoBehaviour
{
    [SerializeField] private UIGameHandler uIGameHandler;
    [SerializeField] private GameObject animation_obj;
    private Animator honeyProducerAnimator;

    // Start is called before the first frame update
    void Start()
    {
        // The Animator must be looked up before the coroutine starts, because the loop uses it.
        SetupAnimator();
        StartCoroutine(ProduceHcoin());
    }

    IEnumerator ProduceHcoin()
    {
        while (true)
        {
            // The wait comes first, so the first payout arrives 15 seconds after Start.
            yield return new WaitForSeconds(15);
            honeyProducerAnimator.Play("Animator_HoneyProducer");
            uIGameHandler.Hcoins += 25;
            uIGameHandler.UpdateHcoinsTM();
            Debug.Log("GAVE!");
        }
    }

    void SetupAnimator()
    {
        honeyProducerAnimator = animation_obj.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
