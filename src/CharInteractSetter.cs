using System;

//进入/退出动画状态时修改角色互动参数
[Serializable]
public class CharInteractSetter {
	public string name;
	public string value;
	public CharInteractSetterMode mode;
}

//替换, 加上, 减去
public enum CharInteractSetterMode {
	Replace,
	Add,
	Sub
}
