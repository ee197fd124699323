// Stand-in for the maker's music library: the shop names its namespace and calls nothing of it. A namespace
// that holds no type can't be named in a using, so it holds one empty class.
namespace GBMusic
{
	static class Library { }
}
