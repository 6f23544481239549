/*
 * Player part record with an extra count read from the JSON key "new".
 */
using Newtonsoft.Json;

public class PartRewardRecord : PlayerPartRecord
{
    [JsonProperty(PropertyName = "new")]
    public int newQuantity;
}
