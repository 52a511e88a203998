/*
 * Instant action that activates its target when it fires.
 */
namespace Fish
{
    public class GActionShow : GActionInstant
    {
        protected override void Fire()
        {
            target.SetActive(true);
        }

        public override GAction Clone()
        {
            return new GActionShow();
        }
    }
}
