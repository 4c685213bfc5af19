using System;

/// <summary>
/// Values are IDs rather than bit masks: 3 equals 1|2, so flag tests can match the wrong channel.
/// </summary>
[Flags]
public enum SDKPlatformCType{	
	yijie = 1,//易接
	m9377 = 2,//9377
	pywan = 3,//233网
	qytx = 4,//奇游
	tianxiang = 46,
	gzft = 47
}
