/*
 * Maps an input to an output, with or without an extra argument, using variant in and out type
 * parameters.
 */
namespace Dradanor.Mobile.App.Core.Mappers
{
    public interface IMapper<out TOut, in TIn>
    {
        TOut Map(TIn response);
    }

    public interface IMapper<out TOut, in TIn, in TArgument>
    {
        TOut Map(TIn response, TArgument argument);
    }
}
