/*
 * One callback carries a profile as name-value strings and a flag.
 */
using System.Collections.Generic;

public interface IApiResult
{
	void loginResultCallBack(Dictionary<string, string> profile, bool flag);
}
