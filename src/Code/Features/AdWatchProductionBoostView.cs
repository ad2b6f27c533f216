/*
 * Declares an empty class with no fields or methods.
 */
namespace Code.Features
{
    public class AdWatchProductionBoostView
    {

    }
}
