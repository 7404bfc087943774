/*
 * Holds a grid cell's coordinates plus search state (cost, predecessor, done flag), which Init
 * resets to unvisited.
 */
namespace  game
{

public class Node
{

	
	public sbyte x_;
	public sbyte y_;
	public int cost_;
	public Node from_;
	public bool done_;


	public Node(sbyte x, sbyte y) {
		x_ = x;
		y_ = y;
		Init();
	}
	
	public void Init() {
		cost_ = int.MaxValue;
		from_ = null;
		done_ = false;
	}
	
	public int GetX() {
		return x_;
	}
	public int GetY() {
		return y_;
	}
	
	
}
}
