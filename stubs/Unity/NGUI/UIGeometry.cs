// Stand-in for NGUI's UIGeometry: a widget's quads, which nothing draws here, so it holds none.
public class UIGeometry
{
}
