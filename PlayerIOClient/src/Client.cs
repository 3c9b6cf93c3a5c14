/*
 * Gives out one Multiplayer and one BigDB per client. Each is built by a subclass factory the
 * first time its property is read.
 */
namespace PlayerIOClient
{
    public abstract class Client
    {
        Multiplayer multiplayer;
        BigDB bigDB;

        protected abstract Multiplayer CreateMultiplayer();
        protected abstract BigDB CreateBigDB();

        public Multiplayer Multiplayer
        {
            get
            {
                // The factory runs only while the field is null, so later reads return the same
                // cached instance.
                if (multiplayer == null) multiplayer = CreateMultiplayer();
                return multiplayer;
            }
        }

        public BigDB BigDB
        {
            get
            {
                if (bigDB == null) bigDB = CreateBigDB();
                return bigDB;
            }
        }
    }
}
