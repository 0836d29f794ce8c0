using System;

//角色互动参数: 名字和值(字符串, 比较大小时按数字解析)
[Serializable]
public class CharInteractParam {
	public string name;
	public string value;
	public CharInteractParamCompareMode mode;
}

//互动条件里参数的比较方式
public enum CharInteractParamCompareMode {
	Equal,
	Greater,
	Less
}
