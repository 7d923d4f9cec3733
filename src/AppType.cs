using UnityEngine;

/// <summary>
/// Two build flavours; each value's trailing comment names the stores it covers.
/// </summary>
public enum AppType {
	GooglePlay_iOsFree,//gp and ios free version
	Amazon_iOsFull	//amazon and ios full version
}
