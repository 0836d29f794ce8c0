//换装场景奇奇被拖动的方向
public enum HZ_Direction
{
	none,
	left,
	right,
	rotate
}
