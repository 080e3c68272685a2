using UnityEngine;
using EVP;
public class SmokeEmitter : MonoBehaviour
{
    VehicleController vc;
    public float exhaustRate;
    ParticleSystem exhaust;

    // Start is called before the first frame update
    void Start()
    {
        vc = GameObject.FindWithTag("Player").GetComponent<VehicleController>();
        exhaust = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Emission grows linearly with player speed. For example, speed 20 and exhaustRate 2 give
        // 40 per second, and a stopped truck emits none.
        exhaust.emissionRate = (vc.speed * exhaustRate);
    }
}
