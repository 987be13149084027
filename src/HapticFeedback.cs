/*
 * A static haptic entry point. Generate takes a feedback type, but its body is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HapticFeedback
{
    public static void Generate( UIFeedbackType type)
    {
    }
}
