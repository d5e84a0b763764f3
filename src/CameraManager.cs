/*
 * Shakes the camera by jittering its local position for a set time and then restores the position
 * saved at Start. Every ShakeCamera call stores the duration, magnitude and frame step. Shaking
 * only starts when both the caller's flag and canShake are true. CanShakeOnOff sets canShake from
 * a 0 or 1 setting.
 */
using UnityEngine;




public class CameraManager : MonoBehaviour
{
   [SerializeField] private Transform cameraTransform;
   public bool canShake;
   float magnitude, currentduration, x, y;
   Vector3 originalPos; 
   bool isShake;
   int power;
   

   void Start()
   {
       originalPos = cameraTransform.localPosition;
       canShake = true;
   }

   public void ShakeCamera(float duration, float Magnitude, int _power, bool isShaking)
   {
       if(isShaking && canShake)
       {
       isShake = true;
       }

       power = _power;
       currentduration = duration;
       magnitude = Magnitude;
   }

   void Update()
   {
       if( isShake)
       {
           // The jitter runs only on frames divisible by power, and each of those frames subtracts
           // one frame's deltaTime. With power 2 a shake therefore lasts about twice the given
           // duration. A power of 0 makes the modulo throw.
           if(Time.frameCount % power == 0)
           {
       
            
               if(currentduration > 0)
               {
                   x = Random.Range(-1f, 1f) * magnitude;
                   y = Random.Range(-1f, 1f) * magnitude;
                   cameraTransform.localPosition = new Vector3(x, y, originalPos.z);
                   currentduration -= Time.deltaTime;
               
               }else
               {
                   currentduration = 0;   
                   cameraTransform.localPosition = originalPos;
                   isShake = false;
               }
           }
       }
        
   }

   public void CanShakeOnOff(int canshakeID)
    {

        // Values other than 0 or 1 leave canShake unchanged.
        if(canshakeID == 0)
        {
            canShake = false;
        }else
        if(canshakeID == 1)
        {
            canShake = true;
        }
       
    }
    

}
