/*
 * Player profile with a nickname and an integer avatar, each paired with a change signal, plus
 * Init.
 */
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;

namespace CalsaLio.Profile
{
    public interface IProfileModel
    {
        NicknameChangedSignal OnNickname { get; }
        string Nickname { get; set; }
        AvatarChangedSignal OnAvatar { get; }
        int Avatar { get; set; }
        void Init();
    }
}
