/*
 * Holds a single public InputData field that starts empty and has no serialization attributes.
 */
namespace AndroidTestApp.SharedData.Models.Request
{
    public class BaseRequest
    {
        public string InputData = string.Empty;
    }
}
