using Newtonsoft.Json.Linq;

namespace Fish
{
}
