/* Stand-in for SKA.dll, the native pulse algorithm that WelrevexSKAlgorithmClass calls; the
 * original cannot be had. Built by gcc as libSKA.so beside the program, where Mono finds it for
 * DllImport "SKA.dll". It takes the last 500 samples (5 s at 100 samples/s) of IR and red,
 * counts the heart rate from the IR pulse peaks, and takes SpO2 from the ratio R of red's AC/DC
 * to IR's AC/DC as 104 - 17 R. Samples still 0 (the start of the buffer) are not used. */
#include <math.h>

#define BUFFER_SIZE 500
#define WINDOW_SIZE 100
#define SAMPLE_RATE 100.0
#define SMOOTH 4

void processIrRed_R5_initialize(void)
{
}

void processIrRed_R5_terminate(void)
{
}

/* Mean and standard deviation of buffer[first..BUFFER_SIZE). */
static void dc_ac(const int *buffer, int first, double *dc, double *ac)
{
	double sum = 0, squares = 0;
	int i, n = BUFFER_SIZE - first;

	for (i = first; i < BUFFER_SIZE; i++)
		sum += buffer[i];
	*dc = sum / n;
	for (i = first; i < BUFFER_SIZE; i++)
		squares += (buffer[i] - *dc) * (buffer[i] - *dc);
	*ac = sqrt(squares / n);
}

/* ref bool marshals as a 4-byte int. */
void processIrRed_R5(int lapsedSecond, int *irBuf, int *redBuf, int *HR, float *SPO2,
		int *SPO2valid, int *HRvalid, float *SPO2errorStatus,
		float *irBufferFilteredAc, float *redBufferFilteredAc)
{
	double irDc, irAc, redDc, redAc, smooth[BUFFER_SIZE], threshold = 0, ratio;
	int first = 0, i, j, peaks = 0, firstPeak = -1, lastPeak = -1;

	(void)lapsedSecond;
	*HRvalid = 0;
	*SPO2valid = 0;
	*SPO2errorStatus = 1;
	while (first < BUFFER_SIZE && (irBuf[first] == 0 || redBuf[first] == 0))
		first++;
	for (i = 0; i < WINDOW_SIZE; i++)
		irBufferFilteredAc[i] = redBufferFilteredAc[i] = 0;
	if (BUFFER_SIZE - first < 2 * SAMPLE_RATE)
		return;
	dc_ac(irBuf, first, &irDc, &irAc);
	dc_ac(redBuf, first, &redDc, &redAc);
	for (i = 0; i < WINDOW_SIZE; i++) {
		irBufferFilteredAc[i] = (float)(irBuf[BUFFER_SIZE - WINDOW_SIZE + i] - irDc);
		redBufferFilteredAc[i] = (float)(redBuf[BUFFER_SIZE - WINDOW_SIZE + i] - redDc);
	}
	if (irAc <= 0 || irDc <= 0 || redDc <= 0)
		return;

	/* Pulse peaks: maxima of the smoothed IR AC above its standard deviation, at least 0.3 s
	 * (200 bpm) apart. */
	for (i = first; i < BUFFER_SIZE; i++) {
		double sum = 0;
		int n = 0;
		for (j = i - SMOOTH; j <= i + SMOOTH; j++)
			if (j >= first && j < BUFFER_SIZE) {
				sum += irBuf[j] - irDc;
				n++;
			}
		smooth[i] = sum / n;
	}
	threshold = irAc;
	for (i = first + 1; i < BUFFER_SIZE - 1; i++) {
		if (smooth[i] > threshold && smooth[i] >= smooth[i - 1] && smooth[i] > smooth[i + 1]
				&& (lastPeak < 0 || i - lastPeak >= 0.3 * SAMPLE_RATE)) {
			if (firstPeak < 0)
				firstPeak = i;
			lastPeak = i;
			peaks++;
		}
	}
	if (peaks < 3)
		return;
	*HR = (int)lround(60.0 * SAMPLE_RATE * (peaks - 1) / (lastPeak - firstPeak));
	*HRvalid = *HR >= 30 && *HR <= 220;

	ratio = (redAc / redDc) / (irAc / irDc);
	*SPO2 = (float)(104 - 17 * ratio);
	*SPO2valid = *HRvalid && *SPO2 >= 70 && *SPO2 <= 100;
	*SPO2errorStatus = *SPO2valid ? 0 : 1;
}
