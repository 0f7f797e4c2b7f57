/*
 * Spins a rigidbody wheel with the arrow keys and passes its spin rate to a motion-vector
 * material.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises Unity's default spin cap so the wheel can turn much faster.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Up takes precedence when both keys are held.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }

        // Scales the spin into the shader's range: an angularVelocity.x of -40 gives 0.4, which is
        // clamped to 0.25.
        float angularVelocity = -m_Rigidbody.angularVelocity.x / 100f;
        if (null != motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVelocity, -0.25f, 0.25f));
        }   
    }
}
