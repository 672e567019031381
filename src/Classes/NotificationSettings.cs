using System.Drawing;
using Newtonsoft.Json;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// How one notification state shows on the BlinkStick: whether it shows at all, its colour,
    /// its pattern and the pattern's speed.
    /// </summary>
    public class NotificationSettings
    {
        /// <summary>
        /// A disabled state turns the light off.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The colour preset. Custom uses CustomColor.
        /// </summary>
        public ColorPresetEnum ColorPreset { get; set; }

        /// <summary>
        /// The colour used when ColorPreset is Custom.
        /// </summary>
        public Color CustomColor { get; set; }

        /// <summary>
        /// The pattern the colour is played as.
        /// </summary>
        public TypePresetEnum TypePreset { get; set; }

        /// <summary>
        /// The speed of the pattern.
        /// </summary>
        public SpeedPresetEnum SpeedPreset { get; set; }

        public NotificationSettings()
        {
            this.Enabled = true;
            this.ColorPreset = ColorPresetEnum.Green;
            this.CustomColor = Color.FromArgb(255, 255, 255);
            this.TypePreset = TypePresetEnum.Morph;
            this.SpeedPreset = SpeedPresetEnum.Medium;
        }

        public NotificationSettings(bool enabled, ColorPresetEnum colorPreset, TypePresetEnum typePreset, SpeedPresetEnum speedPreset) : this()
        {
            this.Enabled = enabled;
            this.ColorPreset = colorPreset;
            this.TypePreset = typePreset;
            this.SpeedPreset = speedPreset;
        }

        /// <summary>
        /// The colour the preset stands for, or CustomColor for Custom.
        /// </summary>
        [JsonIgnore]
        public Color SelectedColor
        {
            get
            {
                switch (this.ColorPreset)
                {
                    case ColorPresetEnum.Red:
                        return Color.FromArgb(255, 0, 0);
                    case ColorPresetEnum.Green:
                        return Color.FromArgb(0, 255, 0);
                    case ColorPresetEnum.Blue:
                        return Color.FromArgb(0, 0, 255);
                    case ColorPresetEnum.Yellow:
                        return Color.FromArgb(255, 255, 0);
                    case ColorPresetEnum.Orange:
                        return Color.FromArgb(255, 128, 0);
                    default:
                        return Color.FromArgb(this.CustomColor.R, this.CustomColor.G, this.CustomColor.B);
                }
            }
        }

        /// <summary>
        /// Draws the status dot: a circle in the selected colour, outlined in its contrast colour.
        /// </summary>
        /// <param name="width">Width of the bitmap in pixels</param>
        /// <param name="height">Height of the bitmap in pixels</param>
        /// <returns>The bitmap with a transparent background</returns>
        public Bitmap RenderBitmapForStatus(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (SolidBrush brush = new SolidBrush(this.SelectedColor))
            using (Pen pen = new Pen(this.SelectedColor.ContrastColor()))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.FillEllipse(brush, 1, 1, width - 3, height - 3);
                graphics.DrawEllipse(pen, 1, 1, width - 3, height - 3);
            }
            return bitmap;
        }

        /// <summary>
        /// The text shown for a state in labels and in the tray tooltip, 43 characters at most.
        /// </summary>
        public static string GetDescription(NotificationStateEnum state)
        {
            switch (state)
            {
                case NotificationStateEnum.Available:
                    return "Available";
                case NotificationStateEnum.AvailableIdle:
                    return "Available (Inactive)";
                case NotificationStateEnum.Busy:
                    return "Busy";
                case NotificationStateEnum.DoNotDisturb:
                    return "Do Not Disturb";
                case NotificationStateEnum.BeRightBack:
                    return "Be Right Back";
                case NotificationStateEnum.OffWork:
                    return "Off Work";
                case NotificationStateEnum.Away:
                    return "Appear Away";
                case NotificationStateEnum.IncommingCall:
                    return "Incoming Call";
                case NotificationStateEnum.IncommingIM:
                    return "Incoming Instant Message";
                case NotificationStateEnum.OnCall:
                    return "On Call";
                default:
                    return "Offline";
            }
        }
    }

    /// <summary>
    /// Colour helpers.
    /// </summary>
    public static class ColorExtensions
    {
        /// <summary>
        /// Black for a light colour and white for a dark one, whichever reads on it.
        /// </summary>
        public static Color ContrastColor(this Color color)
        {
            // Perceived brightness, weighted as the eye sees the three channels.
            double brightness = (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;

            return brightness > 0.5 ? Color.Black : Color.White;
        }
    }
}
