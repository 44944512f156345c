/*
 * Empty subclass that gives the chart module its own EventTopicNames type, inheriting every topic
 * from the shared constants.
 */
namespace Siemens.Energy.Siguard.UI.Domain.ChartModule.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {

    }
}
