/*
 * Extends an EntityIdf with sharing settings: whether the entity is shared, a maximum squad count,
 * and whether that count is only a reference.
 */
using CalnoVia.MINEREX.Model;

namespace CalnoVia.MINEREX5.ScheduleMng
{
    public class EntityIdf_Exclusive : EntityIdf
    {
        public bool IsShare { get; set; }

        public int MaxShareSquadCount { get; set; }

        public bool CountIsReference { get; set; }
        
        
        public EntityIdf_Exclusive() { }

        /// <summary>
        /// Copies just the five identity fields; IsShare, MaxShareSquadCount and CountIsReference
        /// keep their defaults of false, 0 and false.
        /// </summary>
        public EntityIdf_Exclusive(EntityIdf value)
        {
            this.SolutionId = value.SolutionId;
            this.EntityTypeName = value.EntityTypeName;
            this.EntityId = value.EntityId;
            this.Name = value.Name;
            this.Sequence = value.Sequence;
        }

        public EntityIdf_Exclusive Clone()
        {
            // Shallow copy, so any reference-typed fields stay shared with the original.
            return MemberwiseClone() as EntityIdf_Exclusive;
        }
    }
}
