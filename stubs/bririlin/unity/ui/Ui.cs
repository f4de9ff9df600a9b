// Stand-in for the maker's framework UI (bririlin.unity.ui): AppData imports it and calls nothing of it.
namespace bririlin.unity.ui
{
}
