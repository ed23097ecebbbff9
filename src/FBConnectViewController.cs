/*
 * A navigable screen with no fields or methods of its own; all of its behaviour comes from
 * UIViewController.
 */
using UnityEngine;

public class FBConnectViewController : UIViewController 
{
	#region 字段

	#endregion
	#region 方法

	#endregion
	#region 属性

	#endregion
}
