namespace SelmeRel
{
    /// <summary>
    /// One entry of the actor schedule.
    /// </summary>
    public class Duty
    {
        public ActorManager.ActorType actor;
        public int entryNum;
        public float frequencyByArea;
        public string option;

        public Duty(ActorManager.ActorType actor, int entryNum, float frequency, string option)
        {
            this.actor = actor;
            this.entryNum = entryNum;
            frequencyByArea = frequency;
            this.option = option;
        }
    }
}
