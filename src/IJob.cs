/// <summary>
/// Contract for a job reporting its type name, float progress and auto-completion eligibility.
/// </summary>
public interface IJob {
	string getTypeString();
	float getGameProgress();
	bool canAutoComplete();
}
