/*
 * Plain data holders for character stats. CharacterData holds one CharacterItem per named slot,
 * and CharacterItem carries an id, name, movement and shooting values, energy, dribble, skill cost
 * and a market description key.
 */
namespace Characters
{
    public class CharacterData
    {
        public CharacterItem Standard { get; set; }
        public CharacterItem Speedy { get; set; }
        public CharacterItem Girl { get; set; }
        public CharacterItem Stronger { get; set; }
        public CharacterItem State { get; set; }
    }
    
    public class CharacterItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Speed { get; set; }
        public float BoostSpeed { get; set; }
        public int Shoot { get; set; }
        public int Energy { get; set; }
        /// <summary>
        /// Effort rates come in plain and boost pairs for each of three modes: run to goal, time
        /// attack and cup mode.
        /// </summary>
        public int EffortRateRunToGoal { get; set; }
        public int EffortBoostRateRunToGoal { get; set; }
        public int EffortRateTimeAttack { get; set; }
        public int EffortRateBoostTimeAttack { get; set; }
        public int EffortRateCupMode { get; set; }
        public int EffortRateBoostCupMode { get; set; }
        public int Dribble { get; set; }

        public int State { get; set; }
        public int SkillCost { get; set; }
        public string MarketDescKey { get; set; }
    }
}
