using UnityEngine;
/// <summary>
/// 无参无返回值方法代理类
/// </summary>
public delegate void VoidCallback();
