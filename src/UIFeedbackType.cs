/// <summary>
/// Kinds of UI feedback, from selection and impacts to success, warning and error.
/// </summary>
public enum UIFeedbackType
{
    Selection,
    ImpactLight,
    ImpactMedium,
    ImpactHeavy,
    Success,
    Warning,
    Error
}
