/*
 * Activity contract that extends IActivity with a query on whether a back step exists.
 */
using Telletia.Unity.Activity;

public interface ILRDActivity : IActivity {
	
	bool HasBack();
}
