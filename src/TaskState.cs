/// <summary>
/// TaskView's sprites follow this order.
/// </summary>
public enum TaskState
{
	InProgress,
	Completed,
	Failed
}
